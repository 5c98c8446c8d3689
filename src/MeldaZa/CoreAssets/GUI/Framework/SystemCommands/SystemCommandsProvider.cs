using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;

namespace MeldaZa.CoreAssets.GUI.Framework.SystemCommands {
	/// <summary>
	/// Closes or restarts the running application.
	/// </summary>
	public sealed class SystemCommandsProvider : ISystemCommandsProvider {
		public bool IsExiting { get; private set; }

		/// <summary>
		/// Shuts the application down with the exit code (IsExiting is set first).
		/// </summary>
		public void CloseApplication(int exitCode) {
			IsExiting = true;
			if (Application.Current != null)
				Application.Current.Shutdown(exitCode);
			else
				Environment.Exit(exitCode);
		}

		/// <summary>
		/// Starts the program again with the same arguments, then closes this instance.
		/// </summary>
		public void RestartApplication() {
			var arguments = Environment.GetCommandLineArgs();
			var startInfo = new ProcessStartInfo(arguments[0], string.Join(" ", arguments.Skip(1).Select(Quote))) { UseShellExecute = false };
			Process.Start(startInfo);
			CloseApplication(0);
		}

		private static string Quote(string argument) => argument.Contains(" ") ? "\"" + argument + "\"" : argument;
	}
}
