/*
 * A node of the project data tree, with two styles. The one-argument constructor makes a bold
 * black header with no panel and an undefined data type. The other makes a normal-weight italic
 * item tied to a panel and a data type, drawn with the shared ItemsBrush. Only selection and
 * expansion raise change notifications.
 */
using System;
using System.Windows;
using System.Windows.Media;
using MeldaZa.CoreAssets.GUI.DesktopControls.Data;
using MeldaZa.Products.Mats.ViewModels.API;
using MeldaZa.Products.Mats.ViewModels.ProjectData.API;
using Telerik.Windows.Data;

namespace MeldaZa.Products.Mats.ViewModels.ProjectData.Core
{
    internal sealed class ProjectDataTreeItem : NotifyPropertyChangedObjectBase
    {
        /// <summary>
        /// One brush instance shared by every non-header item.
        /// </summary>
        private static readonly Brush ItemsBrush = new SolidColorBrush(Color.FromArgb(255, 0, 112, 213));
        private bool isSelected;
        /// <summary>
        /// Nodes start expanded.
        /// </summary>
        private bool isExpanded = true;

        public ProjectDataTreeItem(string header)
        {
            Name = header ?? throw new ArgumentNullException(nameof(header));
            ProjectDataType = ProjectDataType.Undefined;
            ForegroundColor = Brushes.Black;
            FontWeight = FontWeights.SemiBold;
            FontStyle = FontStyles.Normal;
            // Only this constructor sets IsHeader. Items made by the other constructor leave it
            // false.
            IsHeader = true;
        }

        public ProjectDataTreeItem(string header, ProjectDataType projectDataType, IProjectDataPanel panel)
        {
            Name = header ?? throw new ArgumentNullException(nameof(header));
            ProjectDataType = projectDataType;
            // A data item requires a panel. A header's Panel stays null, so code reading Panel
            // must check IsHeader or null first.
            Panel = panel ?? throw new ArgumentNullException(nameof(panel));
            FontWeight = FontWeights.Normal;
            ForegroundColor = ItemsBrush;
            FontStyle = FontStyles.Italic;
        }

        /// <summary>
        /// Starts empty. Nesting is built by adding nodes here, and the collection notifies bound
        /// views as that happens.
        /// </summary>
        public RadObservableCollection<ProjectDataTreeItem> Children { get; } = new RadObservableCollection<ProjectDataTreeItem>();

        public bool IsEnabled { get; set; } = true;

        public bool IsHeader { get; }

        public string Name { get; }

        public ProjectDataType ProjectDataType { get; }

        public IProjectDataPanel Panel { get; }

        /// <summary>
        /// These setters, like IsEnabled's, raise no PropertyChanged, so a change made after the
        /// item is displayed is not picked up by bindings.
        /// </summary>
        public FontWeight FontWeight { get; set; }

        public FontStyle FontStyle { get; set; }

        public Brush ForegroundColor { get; set; }

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }

            set
            {
                // Notifies only on a real change, so setting the same value again raises nothing.
                if (isSelected != value)
                {
                    isSelected = value;
                    RaisePropertyChanged(nameof(IsSelected));
                }
            }
        }

        public bool IsExpanded
        {
            get
            {
                return isExpanded;
            }

            set
            {
                if (isExpanded != value)
                {
                    isExpanded = value;
                    RaisePropertyChanged(nameof(IsExpanded));
                }
            }
        }
    }
}
