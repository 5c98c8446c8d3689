/*
 * Edits element and joint number ranges, each either all-inclusive or bounded by From and To
 * values, and converts them to a LimitRange.
 */
using System;
using System.ComponentModel;
using System.Reactive;
using System.Windows;
using Limits;
using MeldaZa.Products.Mats.ViewModels.Core.API;
using MeldaZa.Products.Mats.Views.API;

namespace MeldaZa.Products.Mats.ViewModels.API
{
    public interface IElementsAndJointsRangeViewModel : INotifyPropertyChanged, IViewModel<IElementsAndJointsRangeView>
    {
        event EventHandler RangeChanged;
        bool IsValid { get; }
        bool AllJoints { get; set; }
        bool AllElements { get; set; }
        int ElementsFrom { get; set; }
        int ElementsTo { get; set; }
        int JointsFrom { get; set; }
        int JointsTo { get; set; }
        /// <summary>
        /// Uses WPF's System.Windows.Thickness, which ties this view model to WPF types.
        /// </summary>
        Thickness Margin { get; set; }
        bool IsEnabled { get; set; }
        bool IsExpanded { get; set; }
        void ResetToDefaults();
        LimitRange ToDataLimits();
        /// <summary>
        /// Receives element and joint counts; reset is optional and is false unless the caller
        /// passes it.
        /// </summary>
        void Configure(int elementsCount, int jointsCount, bool reset = false);
        bool Validate();
    }
}
