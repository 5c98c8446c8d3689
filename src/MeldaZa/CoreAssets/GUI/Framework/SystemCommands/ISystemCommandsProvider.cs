/*
 * Declares commands to close or restart the application and report exiting state.
 */
namespace MeldaZa.CoreAssets.GUI.Framework.SystemCommands {
	public interface ISystemCommandsProvider {
		void CloseApplication(int exitCode);

		void RestartApplication();

		bool IsExiting { get; }
	}
}
