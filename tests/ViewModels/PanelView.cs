/*
 * Acts as the view of every definition panel at once, so one instance can be handed to any panel's
 * view model. It records the Case of each load case a panel builds grid columns for, and it always
 * reports that the columns should be rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using MeldaZa.CoreAssets.GUI.DesktopControls.Grid;
using MeldaZa.CoreAssets.GUI.Framework.Collections;
using MeldaZa.Products.Mats.Model.Entities;
using MeldaZa.Products.Mats.Views.API;
using MeldaZa.Products.Mats.Views.API.Core;

namespace Program.Tests.ViewModels
{
    /// <summary>A definition panel's view without its XAML: the grid the panel drives, and the load cases its columns were last built for.</summary>
    internal sealed class PanelView : IDefineConcretePanelView, IDefineReinforcementPanelView, IDefineSoilPanelView, IDefineSlabPanelView,
        IDefineColumnPanelView, IDefinePilePanelView, IDefineNodalSpringPanelView, IDefineSlavedNodePanelView, IDefineDesignParametersPanelView,
        IDefineLoadCasePanelView, IDefineServiceLoadCombinationPanelView, IDefineUltimateLoadCombinationPanelView
    {
        /// <summary>
        /// Declared only to meet the interfaces; nothing in this class raises them, and C# lets
        /// only the declaring class raise an event, so their handlers never run.
        /// </summary>
        public event MouseButtonEventHandler PreviewMouseDown;
        public event RoutedEventHandler Loaded;
        public event KeyEventHandler KeyDown;
        public event EventHandler<ValidationErrorEventArgs> BindingValidationOccurred;

        public object DataContext { get; set; }
        public CommandBindingCollection CommandBindings => null;
        public InputBindingCollection InputBindings => null;
        /// <summary>
        /// A real grid control, created once with the view.
        /// </summary>
        public BaseGridControl DefinitionGrid { get; } = new BaseGridControl();
        /// <summary>
        /// The view serves as its own form view.
        /// </summary>
        public IView FormView => this;

        public List<string> ColumnsFor { get; } = new List<string>();

        /// <summary>
        /// Appends without clearing, so two builds over A and B leave A, B, A, B; tests clear
        /// ColumnsFor between activations.
        /// </summary>
        public void UpdateColumns(CustomObservableCollection<LoadCaseDefinitionModel> loadCaseDefinitions) =>
            ColumnsFor.AddRange(System.Linq.Enumerable.Select(loadCaseDefinitions, c => c.Case));

        /// <summary>
        /// Always true, so a panel that checks before rebuilding always rebuilds.
        /// </summary>
        public bool CheckIfShouldUpdateColumns(CustomObservableCollection<LoadCaseDefinitionModel> loadCaseDefinitions) => true;
    }
}
