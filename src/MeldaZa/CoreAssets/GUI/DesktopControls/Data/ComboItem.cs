namespace MeldaZa.CoreAssets.GUI.DesktopControls.Data
{
    /// <summary>
    /// A choice of a combo box: the value and the text shown for it.
    /// </summary>
    public sealed class ComboItem<T>
    {
        public ComboItem(T value, string text)
        {
            Value = value;
            Text = text;
        }

        public T Value { get; }

        public string Text { get; }

        public override string ToString() => Text;
    }
}
