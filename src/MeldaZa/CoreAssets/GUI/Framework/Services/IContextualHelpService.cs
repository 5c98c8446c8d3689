using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using MeldaZa.CoreAssets.GUI.DesktopControls;
using MeldaZa.CoreAssets.GUI.Framework.ContextualHelp;
using MeldaZa.CoreAssets.GUI.Framework.IO;
using MeldaZa.CoreAssets.GUI.Framework.Services;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    public interface IContextualHelpService
    {
        void ShowHelp(HelpID helpId);

        void Initialize(ContextualHelpServiceConfiguration configuration);
    }
}
