/*
 * Defines a named, collapsible group of attribute sets for display, each entry pairing a caption
 * with an AttributeSet. Groups start expanded. IsExpanded notifies listeners only on a real
 * change. Add returns the group itself, so entries can be chained while a group is built.
 */
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.Products.Mats.Model.Entities.Others;
using Telerik.Windows.Data;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData.Misc
{
    public sealed class AttributeSetGroup : NotifyPropertyChangedObjectBase
    {
        private bool isExpanded = true;

        public RadObservableCollection<AttributeSetGroupItem> Items { get; } =
            new RadObservableCollection<AttributeSetGroupItem>();

        public AttributeSetGroup(string name)
        {
            this.Name = name;
        }

        public string Name { get; }

        public bool IsExpanded
        {
            get { return this.isExpanded; }
            set
            {
                if (this.isExpanded != value)
                {
                    this.isExpanded = value;
                    this.RaisePropertyChanged(nameof(IsExpanded));
                }
            }
        }

        /// <summary>
        /// Returning this allows chaining, as in new AttributeSetGroup(name).Add(a, setA).Add(b,
        /// setB), which appends two items in that order.
        /// </summary>
        public AttributeSetGroup Add(string name, AttributeSet set)
        {
            this.Items.Add(new AttributeSetGroupItem(name, set));

            return this;
        }
    }

    public sealed class AttributeSetGroupItem : NotifyPropertyChangedObjectBase
    {
        public AttributeSetGroupItem(string name, AttributeSet set)
        {
            this.Name = name;
            this.Set = set;
        }

        public string Name { get; }
        public AttributeSet Set { get; }
    }
}
