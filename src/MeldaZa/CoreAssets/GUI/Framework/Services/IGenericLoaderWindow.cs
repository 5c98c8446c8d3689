using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using MeldaZa.CoreAssets.Logger;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    public interface IGenericLoaderWindow
    {
        string LoadingContent { get; set; }

        void Show();

        void Close();
    }
}
