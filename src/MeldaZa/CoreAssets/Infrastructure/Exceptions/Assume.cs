/*
 * Provides an extension-method guard that throws AssumptionFailedException when the value is null.
 * It returns silently for any non-null value.
 */
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.Infrastructure.Exceptions
{
    using MeldaZa.CoreAssets.Infrastructure.Helpers;

    public static class Assume
    {
        public static void AssumeNotNull([ValidatedNotNull] this object value, string name, string trackingGuid, Component component)
        {
            if (value == null)
            {
                // The message is the localized assumption-failed prefix through Colon(true),
                // followed by the not-null text formatted with the value's name.
                throw new AssumptionFailedException(Strings.StringAssumptionFailed.Colon(true) + Strings.StringTheValueXCannotBeNull.FormatText(name), trackingGuid, component);
            }
        }
    }
}
