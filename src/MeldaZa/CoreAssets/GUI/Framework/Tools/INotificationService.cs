/*
 * Declares a notification sink that publishes info, warning and error messages tagged with their
 * operation source, with an exception for some warnings and errors. It exposes the published items
 * and a command to clear them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools {
	public interface INotificationService {
		void PublishInfo(
			OperationSourceInfo source,
			string message
		);

		void PublishWarning(
			OperationSourceInfo source,
			string message
		);

		void PublishError(
			OperationSourceInfo source,
			string message
		);

		void PublishError(
			OperationSourceInfo source,
			string message,
			Exception exception
		);

		void PublishWarning(
			OperationSourceInfo source,
			string message,
			Exception exception
		);

		IEnumerable<NotificationItem> NotificationItems { get; }

		ICommand ClearNotificationItemsCommand { get; }
	}

	/// <summary>
	/// Values run 0, 1 and 2 from Info to Error.
	/// </summary>
	public enum NotificationItemType {
		Info,

		Warning,

		Error
	}
}
