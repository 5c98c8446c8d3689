using System.ComponentModel;
using MeldaZa.Products.Mats.Core.Application.Status;

namespace MeldaZa.Products.Mats.Core.API
{
    /// <summary>
    /// The main window's state that is not part of the project: backstage, tabs, status bar, title.
    /// </summary>
    internal interface IApplicationGuiController : INotifyPropertyChanged
    {
        DefaultStatusBar StatusBar { get; }

        bool IsBackstageOpen { get; set; }

        bool BlockEntireUI { get; set; }

        bool IsStartupPageOpen { get; set; }

        string ApplicationTitle { get; set; }

        bool IsTemplateTabVisible { get; set; }

        bool IsLoading { get; set; }

        void EnterTemplateEdition();

        void ExitTemplateEdition();

        void UpdateStatusBar();

        void UpdateStatusBarMessage(string message);
    }
}
