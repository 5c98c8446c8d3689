/*
 * Base for status bar data: it holds a grid column-definition string and an observable list of
 * values whose positions are written into each value's Index.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using Telerik.Windows.Data;

namespace MeldaZa.Products.Mats.Core.Application.Status
{
    public abstract class StatusBarDataBase : NotifyPropertyChangedObjectBase
    {
        protected StatusBarDataBase(string columnDefinitions)
        {
            ColumnDefinitions = columnDefinitions;
        }

        public RadObservableCollection<StatusBarValue> Values { get; } = new RadObservableCollection<StatusBarValue>();

        public string ColumnDefinitions { get; }

        /// <summary>
        /// Call this after Values has been filled. Entries added later keep their default Index of
        /// 0 until it runs again.
        /// </summary>
        protected void ApplyIndexes()
        {
            for (int i = 0; i < Values.Count; i++)
            {
                Values[i].Index = i;
            }
        }
    }
}
