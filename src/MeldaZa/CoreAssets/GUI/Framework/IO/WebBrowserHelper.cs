namespace MeldaZa.CoreAssets.GUI.Framework.IO
{
    using System;
    using System.Diagnostics;
    using Microsoft.Win32;

    /// <summary>
    /// This class provides methods that help us with are interactions between the app and
    /// the default system browser, with what url is open and what is the browser executable path.
    /// </summary>
    public static class WebBrowserHelper
    {
        /// <summary>
        ///  Opens the default system browser with the given url.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <exception cref="ArgumentNullException">url</exception>
        public static void OpenUrl(string url)
        {
            if (url == null)
            {
                throw new ArgumentNullException(nameof(url));
            }

            // UseShellExecute lets the shell open the URL with its registered handler instead of
            // treating it as an executable path.
            Process.Start(new ProcessStartInfo { FileName = url, UseShellExecute = true });
        }

        /// <summary>
        /// Gets the default web browser executable file path.
        /// </summary>
        /// <returns>The web browser exe path.</returns>
        public static string GetDefaultWebBrowserExePath()
        {
            string exePath = string.Empty;
            RegistryKey key = null;
            try
            {
                key = Registry.ClassesRoot.OpenSubKey(@"HTTP\shell\open\command", false);

                if (key == null)
                {
                    return string.Empty;
                }

                // A missing default value makes ToString throw, and the catch below then leaves
                // exePath empty.
                exePath = key.GetValue(null).ToString().Replace("\"", string.Empty);

                if (string.IsNullOrWhiteSpace(exePath))
                {
                    return string.Empty;
                }

                // Cuts trailing arguments after the last ".exe", e.g. C:\app\browser.exe -x %1
                // becomes C:\app\browser.exe.
                if (!exePath.EndsWith(@"exe", StringComparison.OrdinalIgnoreCase))
                {
                    exePath = exePath.Substring(0, exePath.LastIndexOf(".exe", StringComparison.OrdinalIgnoreCase) + 4);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                if (key != null)
                {
                    // Closing in finally releases the key on early returns and on exceptions.
                    key.Close();
                }
            }

            return exePath;
        }
    }
}
