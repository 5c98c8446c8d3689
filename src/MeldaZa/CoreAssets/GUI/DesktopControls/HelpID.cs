namespace MeldaZa.CoreAssets.GUI.DesktopControls
{
    /// <summary>
    /// Identifies a topic of the help manual.
    /// </summary>
    public sealed class HelpID
    {
        public HelpID(string identifier)
        {
            Identifier = identifier;
        }

        public string Identifier { get; }

        public override string ToString() => Identifier;
    }
}
