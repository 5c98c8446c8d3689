// Replacement for the FluentCommandLineParser members the command-line program calls: options are
// set up by short and long name ("-i value", "--input value", "--input=value"); options that were
// not set up are handed back as additional options; a missing required option or a value that
// belongs to no option is an error.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace Fclp
{
    /// <summary>The outcome of <see cref="FluentCommandLineParser{T}.Parse"/>.</summary>
    public interface ICommandLineParserResult
    {
        bool HasErrors { get; }

        string ErrorText { get; }

        /// <summary>True when a help option was set up and given; the callers set up none.</summary>
        bool HelpCalled { get; }

        /// <summary>Options given but not set up: name without its dashes, and its value or null.</summary>
        IEnumerable<KeyValuePair<string, string>> AdditionalOptionsFound { get; }
    }

    /// <summary>What the parser needs of a set-up option, whatever its value type.</summary>
    internal interface ICommandLineOption
    {
        string Names { get; }

        bool IsRequired { get; }

        bool Matches(string name);

        void Apply(string value);

        void ApplyDefault();
    }

    /// <summary>One set-up option: names, whether it is required, its default and its callback.</summary>
    public sealed class CommandLineOptionBuilder<TProperty> : ICommandLineOption
    {
        private char shortName;
        private string longName;
        private bool hasDefault;
        private TProperty defaultValue;
        private Action<TProperty> action;

        public bool IsRequired { get; private set; }

        public string Names => shortName + ":" + longName;

        public CommandLineOptionBuilder<TProperty> As(char shortName, string longName)
        {
            this.shortName = shortName;
            this.longName = longName;
            return this;
        }

        public CommandLineOptionBuilder<TProperty> Required()
        {
            IsRequired = true;
            return this;
        }

        public CommandLineOptionBuilder<TProperty> SetDefault(TProperty value)
        {
            hasDefault = true;
            defaultValue = value;
            return this;
        }

        public CommandLineOptionBuilder<TProperty> Callback(Action<TProperty> action)
        {
            this.action = action;
            return this;
        }

        public bool Matches(string name)
        {
            return name.Length == 1 ? name[0] == shortName : string.Equals(name, longName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Converts and hands on the value; a flag given without a value is true.</summary>
        public void Apply(string value)
        {
            object converted = value == null && typeof(TProperty) == typeof(bool)
                ? true
                : TypeDescriptor.GetConverter(typeof(TProperty)).ConvertFromInvariantString(value ?? string.Empty);
            action?.Invoke((TProperty)converted);
        }

        public void ApplyDefault()
        {
            if (hasDefault)
            {
                action?.Invoke(defaultValue);
            }
        }
    }

    /// <summary>Parses the arguments of a program into the callbacks of the options set up.</summary>
    public class FluentCommandLineParser<TBuildType> where TBuildType : new()
    {
        private readonly List<ICommandLineOption> options = new List<ICommandLineOption>();

        public CommandLineOptionBuilder<TProperty> Setup<TProperty>(Expression<Func<TBuildType, TProperty>> property)
        {
            var option = new CommandLineOptionBuilder<TProperty>();
            options.Add(option);
            return option;
        }

        public ICommandLineParserResult Parse(string[] args)
        {
            var result = new ParserResult();
            var given = new HashSet<ICommandLineOption>();
            for (int i = 0; i < args.Length; i++)
            {
                string arg = args[i] ?? string.Empty;
                if (!arg.StartsWith("-") || arg.Length < 2)
                {
                    result.Errors.Add($"Unexpected argument '{arg}'.");
                    continue;
                }

                string name = arg.TrimStart('-');
                string value = null;
                int separator = name.IndexOfAny(new[] { '=', ':' });
                if (separator > 0)
                {
                    value = name.Substring(separator + 1);
                    name = name.Substring(0, separator);
                }
                else if (i + 1 < args.Length && args[i + 1] != null && !args[i + 1].StartsWith("-"))
                {
                    value = args[++i];
                }

                ICommandLineOption option = options.FirstOrDefault(item => item.Matches(name));
                if (option == null)
                {
                    result.Additional.Add(new KeyValuePair<string, string>(name, value));
                    continue;
                }

                try
                {
                    option.Apply(value);
                    given.Add(option);
                }
                catch (Exception exception) when (exception is FormatException || exception is NotSupportedException || exception.InnerException is FormatException)
                {
                    result.Errors.Add($"Option '{option.Names}': the value '{value}' is not valid.");
                }
            }

            foreach (ICommandLineOption option in options.Where(item => !given.Contains(item)))
            {
                if (option.IsRequired)
                {
                    result.Errors.Add($"Option '{option.Names}' is required.");
                }
                else
                {
                    option.ApplyDefault();
                }
            }

            return result;
        }

        private sealed class ParserResult : ICommandLineParserResult
        {
            public readonly List<string> Errors = new List<string>();
            public readonly List<KeyValuePair<string, string>> Additional = new List<KeyValuePair<string, string>>();

            public bool HasErrors => Errors.Count > 0;

            public string ErrorText => string.Join(Environment.NewLine, Errors);

            public bool HelpCalled => false;

            public IEnumerable<KeyValuePair<string, string>> AdditionalOptionsFound => Additional;
        }
    }
}
