/*
 * Collects info, warning and error notifications in an observable list exposed through
 * NotificationItems, and offers a command that empties that list. Each publish call builds an item
 * through MyCreateItem, which appends a compacted file path when the source has one, and adds the
 * item at the end of the list. The two-argument overloads drop blank messages. The exception
 * overloads always add an item, with the exception's custom message appended. No method removes
 * single items, so the clear command is the only way the list shrinks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.GUI.Framework.Tools;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    public sealed class NotificationService : INotificationService
    {
        #region Fields

        private readonly ObservableCollection<NotificationItem> notificationItems;
        private readonly ILayoutService layoutService;

        #endregion

        #region Constructor

        public NotificationService(ICommandFactory commandFactory, ILayoutService layoutService)
        {
            ValidationHelper.IsNotNull(commandFactory, nameof(commandFactory), Component.GUIFramework, "{2137AD98-A976-4729-9F86-052519AE737C}");
            ValidationHelper.IsNotNull(layoutService, nameof(layoutService), Component.GUIFramework, "{469D51EF-24D3-4080-86F9-DD845AF3DF3A}");
         
            notificationItems = new ObservableCollection<NotificationItem>();
            this.layoutService = layoutService;

            // The command is created once, here, and wired to the private can-execute and execute
            // pair further down.
            ClearNotificationItemsCommand = commandFactory.Create(MyExecuteClearNotificationItemsCommand, MyCanExecuteClearNotificationItemsCommand);
        }

        #endregion

        #region Methods

        private NotificationItem MyCreateItem(OperationSourceInfo operationSourceInfo, string message, NotificationItemType notificationItemType)
        {
            // The path suffix is added only when both the file path and the message are non-blank.
            // Otherwise the message goes into the item unchanged.
            if (!string.IsNullOrWhiteSpace(operationSourceInfo.FilePath) && !string.IsNullOrWhiteSpace(message))
            {
                // string.Empty.Dot() produces the terminator to test for. A message that already
                // ends with it gets only a space appended, and any other message gets the
                // terminator added, so the text before the path label never ends twice.
                message = message.EndsWith(string.Empty.Dot(), StringComparison.CurrentCultureIgnoreCase) ? message.Space() : message.Dot();
                // The suffix is the localized path label with a colon, followed by whatever
                // CompactPath returns for the path with 35 passed in.
                message += Strings.StringPath.Colon() + layoutService.CompactPath(operationSourceInfo.FilePath, 35);
            }
            return new NotificationItem(operationSourceInfo.CallerInfo, message, notificationItemType);
        }

        #endregion

        #region Interface members

        public void PublishInfo(OperationSourceInfo source, string message)
        {
            // Null, empty or whitespace messages are dropped without adding anything, so these
            // overloads never create items without text.
            if (string.IsNullOrWhiteSpace(message)) { return; }

            notificationItems.Add(MyCreateItem(source, message, NotificationItemType.Info));
        }

        public void PublishWarning(OperationSourceInfo source, string message)
        {
            if (string.IsNullOrWhiteSpace(message)) { return; }

            notificationItems.Add(MyCreateItem(source, message, NotificationItemType.Warning));
        }

        public void PublishError(OperationSourceInfo source, string message)
        {
            if (string.IsNullOrWhiteSpace(message))  { return; }

            notificationItems.Add(MyCreateItem(source, message, NotificationItemType.Error));
        }

        public void PublishError(OperationSourceInfo source, string message, Exception exception)
        {
            var enhancedMessage = message;
            // Unlike the two-argument overloads, a blank message is not rejected. It is reset to
            // empty, so the item text is just the exception's custom message.
            if (string.IsNullOrWhiteSpace(enhancedMessage))
            {
                enhancedMessage = string.Empty;
            }

            enhancedMessage += exception.GetCustomExceptionMessage();

            notificationItems.Add(MyCreateItem(source, enhancedMessage, NotificationItemType.Error));
        }
        /// <summary>
        /// Works the same way as the exception overload for errors above, but produces a warning
        /// item.
        /// </summary>
        public void PublishWarning(OperationSourceInfo source, string message, Exception exception)
        {
            var enhancedMessage = message;
            if (string.IsNullOrWhiteSpace(enhancedMessage))
            {
                enhancedMessage = string.Empty;
            }

            enhancedMessage += exception.GetCustomExceptionMessage();

            notificationItems.Add(MyCreateItem(source, enhancedMessage, NotificationItemType.Warning));
        }

        /// <summary>
        /// Returns the live collection typed as IEnumerable, so readers see additions and clearing
        /// as they happen.
        /// </summary>
        public IEnumerable<NotificationItem> NotificationItems => notificationItems;

        public ICommand ClearNotificationItemsCommand { get; private set;}

        /// <summary>
        /// Always enabled, so clearing is offered even when the list is already empty.
        /// </summary>
        private static bool MyCanExecuteClearNotificationItemsCommand(object parameter)
        {
            return true;
        }

        private void MyExecuteClearNotificationItemsCommand(object parameter)
        {
            notificationItems.Clear();
        }
        #endregion
    }
}
