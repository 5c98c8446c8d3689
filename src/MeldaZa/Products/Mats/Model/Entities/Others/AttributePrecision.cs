namespace MeldaZa.Products.Mats.Model.Entities.Others
{
    /// <summary>
    /// One precision a unit can be shown with, and its text in precision lists.
    /// </summary>
    public sealed class AttributePrecision
    {
        public AttributePrecision(int precision, string text = null)
        {
            this.Precision = precision;
            this.Text = text ?? precision.ToString();
        }

        public int Precision { get; }

        public string Text { get; }

        public override string ToString() => this.Text;
    }
}
