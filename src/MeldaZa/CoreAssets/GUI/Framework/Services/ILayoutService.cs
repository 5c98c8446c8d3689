/*
 * Helpers that delay an action, shorten a path and check for an open window.
 */
using System;

namespace MeldaZa.CoreAssets.GUI.Framework.Services
{
    public interface ILayoutService
    {
        void DelayOperation(double seconds, Action operation);

        string CompactPath(string path, int length);

        bool IsWindowOpen<T>(string name);
    }
}
