/*
 * Forwards delayed operations and path compaction to LayoutHelper, ignoring a null operation, and
 * checks on the UI dispatcher whether an open window of type T exists.
 */
using System;
using System.Linq;
using System.Windows;

using MeldaZa.CoreAssets.GUI.DesktopControls.Basic;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
	public sealed class LayoutService : ILayoutService
	{
		public void DelayOperation(double seconds, Action operation)
		{
			if (operation == null)
			{
				return;
			}

			LayoutHelper.DelayOperation(seconds, operation);
		}

		public string CompactPath(string path, int length)
		{
			return LayoutHelper.CompactPath(path, length);
		}

		public bool IsWindowOpen<T>(string name)
		{
			bool result = false;
			// Application.Windows is read through the dispatcher. A blank name matches any window
			// of type T; otherwise Name must match exactly and case-sensitively. The closure
			// writes the result.
			global::System.Windows.Application.Current.Dispatcher.Invoke(new Func<bool>(()
				=> result = (!string.IsNullOrWhiteSpace(name))
					? global::System.Windows.Application.Current.Windows.OfType<Window>().Where(window => string.Equals(window.Name, name)).OfType<T>().Any()
					: global::System.Windows.Application.Current.Windows.OfType<T>().Any()));
			return result;
		}
	}
}
