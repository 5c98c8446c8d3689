/*
 * A named statistic for display, holding a numeric value and its display text as separate bindable
 * properties; nothing here derives DisplayValue from RealValue, so each is set on its own. Every
 * setter raises changing and changed notifications only when the new value differs.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;

namespace MeldaZa.CoreAssets.GUI.Framework.Model
{
    public sealed class ModelStatisticsValue : NotifyPropertyChangedObjectBase, IModelStatisticsValue
    {
        #region Public Properties

        private string name;
        public string Name
        {
            get { return name; }
            set
            {
                if (name != value)
                {
                    RaisePropertyChanging("Name");
                    name = value;
                    RaisePropertyChanged("Name");
                }
            }
        }

        private double realValue;
        public double RealValue
        {
            get { return realValue; }
            set
            {
                // Doubles are compared exactly, and NaN never equals itself, so assigning NaN over
                // NaN raises the notifications again.
                if (realValue != value)
                {
                    RaisePropertyChanging("RealValue");
                    realValue = value;
                    RaisePropertyChanged("RealValue");
                }
            }
        }

        private string displayValue;
        public string DisplayValue
        {
            get { return displayValue; }
            set
            {
                if (displayValue != value)
                {
                    RaisePropertyChanging("DisplayValue");
                    displayValue = value;
                    RaisePropertyChanged("DisplayValue");
                }
            }
        }
        #endregion
    }
}
