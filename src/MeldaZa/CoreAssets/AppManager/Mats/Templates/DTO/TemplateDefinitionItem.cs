/*
 * Plain holder tying a TemplateDefinition to a display Name and an Order;
 * TemplatePackageItemGroup.MergeFrom sorts its list of these items by Order after merging.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.DTO
{
    public sealed class TemplateDefinitionItem
    {
        private TemplateDefinition _definition;
        private string _name;
        private int _order;

        public TemplateDefinition Definition
        {
            get { return _definition; }
            set { _definition = value; }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public int Order
        {
            get { return _order; }
            set { _order = value; }
        }
    }
}
