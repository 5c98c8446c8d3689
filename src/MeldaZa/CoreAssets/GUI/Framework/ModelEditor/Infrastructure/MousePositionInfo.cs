using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework.ModelEditor.Infrastructure
{
    /// <summary>
    /// A position shown in the status bar; it has no value when the cursor is not over the model.
    /// </summary>
    public sealed class MousePositionInfo : NotifyPropertyChangedObjectBase
    {
        private double? x;
        private double? y;

        public double? X
        {
            get => x;
            private set => SetProperty(ref x, value);
        }

        public double? Y
        {
            get => y;
            private set => SetProperty(ref y, value);
        }

        public void Update(Point3D? point) => Update(point?.X, point?.Y);

        public void Update(Point? point) => Update(point?.X, point?.Y);

        private void Update(double? newX, double? newY)
        {
            X = newX;
            Y = newY;
        }
    }
}
