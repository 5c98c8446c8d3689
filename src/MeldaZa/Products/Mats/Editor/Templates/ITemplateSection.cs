namespace MeldaZa.Products.Mats.Editor.Templates
{
    using System;

    /// <summary>
    /// Written from its callers: the members the program calls through this interface.
    /// </summary>
    internal interface ITemplateSection
    {
        event EventHandler ParameterChanged;
        bool IsVisible { get; }
        bool CheckIsValid();
    }
}
