/*
 * Records one notification: its source, message, type and creation time, plus a localized label
 * for the type.
 */
using System;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using Localizer = MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools
{
    public sealed class NotificationItem
    {
        public NotificationItem(string source, string message, NotificationItemType notificationItemType)
        {
            // Only the message is required; source is stored as given, including null.
            ValidationHelper.IsNotNull(message, nameof(message), MeldaZa.CoreAssets.Infrastructure.Exceptions.Component.GUIFramework, "{88A33B16-9E3B-4EB4-95A3-6D295C3F67AB}");
            Source = source;
            Message = message;
            NotificationItemType = notificationItemType;
            // The timestamp uses the local clock at construction and is never updated later.
            Timestamp = DateTime.Now;
        }

        public DateTime Timestamp { get; private set; }
        public string Source { get; private set; }
        public string Message { get; private set; }
        public NotificationItemType NotificationItemType { get; private set; }

        public string TypeString
        {
            get
            {
                // Info, Warning and Error get localized text; any other value falls back to the
                // enum member's own name.
                switch (NotificationItemType)
                {
                    case NotificationItemType.Info:
                        return Localizer.Strings.StringInfo;
                    case NotificationItemType.Warning:
                        return Localizer.Strings.StringWarning;
                    case NotificationItemType.Error:
                        return Localizer.Strings.StringError;
                    default:
                        return NotificationItemType.ToString();
                }
            }
        }
    }
}
