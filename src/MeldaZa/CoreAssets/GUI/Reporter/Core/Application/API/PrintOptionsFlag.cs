using System;

namespace MeldaZa.CoreAssets.GUI.Reporter.Core.Application.API
{
    /// <summary>What a report's print options are asked for.</summary>
    [Flags]
    public enum PrintOptionsFlag
    {
        None = 0,
        Word_Overhang = 1,
        Graphical = 2
    }
}
