namespace MeldaZa.CoreAssets.GUI.Framework.PreciseInput
{
    /// <summary>
    /// The panel where the user types the coordinates of the next point.
    /// </summary>
    public interface IPreciseInputProvider
    {
        void Show(PreciseInputParameters parameters);

        void Update(PreciseInputParameters parameters);

        void Close();
    }
}
