/*
 * Popup panel with display toggles for grid, slabs, columns, nodes, piles, fixed and slaved nodes,
 * springs, point loads and area loads.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Reactive;
using MeldaZa.Products.Mats.Editor.Core.UI;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views.API;

namespace MeldaZa.Products.Mats.ViewModels.API
{
    interface IDisplayOptionsViewModel : INotifyPropertyChanged, IPopupPanel<IDisplayOptionsView>
    {
        DisplayOption GridOption { get; }
        DisplayOption SlabsOption { get; }
        DisplayOption ColumnsOption { get; }
        DisplayOption NodesOption { get; }        
        DisplayOption PilesOption { get; }
        DisplayOption FixedSlavedOption { get; }
        DisplayOption SpringOption { get; }
        DisplayOption PointLoadsOption { get; }
        DisplayOption AreaLoadsOption { get; }

        /// <summary>
        /// Typed as a mutable List, so any caller holding it can add or remove options.
        /// </summary>
        List<DisplayOption> AllOptions { get; }        
    }
}
