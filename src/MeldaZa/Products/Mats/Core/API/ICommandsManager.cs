/*
 * Offers the program's shared commands as get-only IDelegateCommandProxy properties, so every
 * consumer binds to the instances this interface hands out and cannot replace them through it.
 * Invalidate is the one method, next to sixteen command properties.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls;

namespace MeldaZa.Products.Mats.Core.API
{
    /// <summary>
    /// The application commands shared by the ribbon, the backstage and the shortcuts.
    /// </summary>
    internal interface ICommandsManager
    {
        IDelegateCommandProxy Undo { get; }

        IDelegateCommandProxy Redo { get; }

        IDelegateCommandProxy Save { get; }

        IDelegateCommandProxy SaveAs { get; }

        IDelegateCommandProxy Open { get; }

        IDelegateCommandProxy OpenExamples { get; }

        IDelegateCommandProxy New { get; }

        IDelegateCommandProxy OpenReporter { get; }

        IDelegateCommandProxy OpenResults { get; }

        IDelegateCommandProxy OpenSettings { get; }

        IDelegateCommandProxy Close { get; }

        IDelegateCommandProxy AddToReport { get; }

        IDelegateCommandProxy OpenTemplatesSelector { get; }

        IDelegateCommandProxy PrintExport { get; }

        IDelegateCommandProxy CleanReport { get; }

        IDelegateCommandProxy Export { get; }

        void Invalidate();
    }
}
