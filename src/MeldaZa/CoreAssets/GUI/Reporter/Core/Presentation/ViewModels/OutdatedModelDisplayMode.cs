/*
 * Chooses whether an outdated model shows a message alone or a message with a button.
 */
namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Presentation.ViewModels {
    public enum OutdatedModelDisplayMode
    {
        Message,
        MessageWithButton
    }
}
