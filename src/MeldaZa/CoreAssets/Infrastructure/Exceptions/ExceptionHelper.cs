/*
 * Flattens exception chains into text by walking InnerException from the outer exception inward.
 * The methods differ in which levels they include, whether duplicates or stack traces appear, and
 * how lines are joined. Null input returns null, except in GetInnerExceptions.
 */
namespace MeldaZa.CoreAssets.Infrastructure.Exceptions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public static class ExceptionHelper
    {
        /// <summary>
        /// This walk covers only BaseException levels and stops at the first one that isn't. A
        /// non-BaseException outer exception therefore yields an empty string rather than null.
        /// </summary>
        public static string GetCustomExceptionMessage(this Exception exception)
        {
            if (exception == null)
            {
                return null;
            }

            var baseException = exception as BaseException;

            var stringBuilder = new StringBuilder();

            while (baseException != null)
            {
                stringBuilder.AppendLine(baseException.Message);
                baseException = baseException.InnerException as BaseException;
            }

            return stringBuilder.ToString().Trim();
        }

        public static string GetExceptionMessage(Exception exception)
        {
            if (exception == null)
            {
                return null;
            }

            // The outer message comes first, then each inner message in order. Distinct drops
            // repeated texts before the lines are joined.
            var exceptionMessages = new List<string> { exception.Message };

            while (exception.InnerException != null)
            {
                exceptionMessages.Add(exception.InnerException.Message);

                exception = exception.InnerException;
            }

            return string.Join(Environment.NewLine, exceptionMessages.Distinct());
        }

        /// <summary>
        /// This is a lazy iterator, so nothing runs until the result is enumerated. It yields each
        /// inner exception but not the starting one.
        /// </summary>
        public static IEnumerable<Exception> GetInnerExceptions(Exception exception)
        {
            while (exception.InnerException != null)
            {
                yield return exception.InnerException;

                exception = exception.InnerException;
            }
        }

        public static string GetExceptionMessage(Exception exception, bool preferInnerException)
        {
            if (exception == null)
            {
                return null;
            }

            // When preferInnerException is set and an inner exception exists, the outer message is
            // left out. For the chain A→B→C, true gives "B", newline, "C", and false gives A, B
            // and C on three lines.
            var exceptionMessage = !preferInnerException || exception.InnerException == null ? exception.Message : string.Empty;

            while (exception.InnerException != null)
            {
                // A newline goes in only once text has accumulated, so the result has no leading
                // separator.
                exceptionMessage += (string.IsNullOrEmpty(exceptionMessage) ? string.Empty : Environment.NewLine) + exception.InnerException.Message;

                exception = exception.InnerException;
            }

            return exceptionMessage;
        }

        public static string GetExceptionMessageWithStackTrace(Exception exception)
        {
            if (exception == null)
            {
                return null;
            }

            var stringBuilder = new StringBuilder();

            while (exception != null)
            {
                if (!string.IsNullOrEmpty(exception.Message))
                {
                    stringBuilder.AppendLine(exception.Message);
                }

                if (!string.IsNullOrEmpty(exception.StackTrace))
                {
                    stringBuilder.AppendLine(exception.StackTrace);
                }

                // A blank line separates each level's message and stack trace from the next. Empty
                // messages or traces are skipped, but the separator is still written.
                stringBuilder.AppendLine();
                exception = exception.InnerException;
            }

            return stringBuilder.ToString();
        }
    }
}
