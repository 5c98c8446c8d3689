/*
 * Shows contextual help for a HelpID; its settings are given through Initialize.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    public interface IContextualHelpService
    {
        void ShowHelp(HelpID helpId);

        void Initialize(ContextualHelpServiceConfiguration configuration);
    }
}
