using System;
using Microsoft.Win32;
using Microsoft.VisualBasic;
using System.Globalization;
using Alphaleonis.Win32.Filesystem;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace MeldaZa.CoreAssets.GUI.Framework.Core
{
    public interface IModulePostInstallHandler
    {
        void Run();
    }
}
