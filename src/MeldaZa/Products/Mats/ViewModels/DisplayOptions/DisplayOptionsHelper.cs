/*
 * Translates between the ForcedOption enum, the Show* flags of MatsRenderOptions, and display
 * options identified by a render-option property name. Reading and writing use two parallel
 * switches, and a third maps a property name back to the enum, so the ten handled cases must stay
 * aligned in all three. ForceRenderOptionValue writes a flag only when it differs and reports
 * whether it did, which callers use to decide on a redraw. CreateForcedOptionsCache snapshots the
 * current flags for a list of options so they can be written back later.
 */
using System;
using System.Collections.Generic;

namespace MeldaZa.Products.Mats.ViewModels.DisplayOptions
{
    internal static class DisplayOptionsHelper
    {
        public static bool ForceRenderOptionValue(
            Rendering.MatsRenderOptions renderOptions,
            ForcedOption forcedOption,
            bool newValue)
        {
            // Example: if ShowGrid is false and newValue is true, the flag is set and true is
            // returned; calling again with true finds the values equal and returns false without
            // writing.
            if (GetRenderOptionValue(renderOptions, forcedOption) == newValue)
            {
                return false;
            }

            SetRenderOptionValue(renderOptions, forcedOption, newValue);
            return true;
        }

        /// <summary>
        /// Matches by the option's RenderOptionProperty string, not by object identity, so any
        /// DisplayOption naming the same property counts as the same forced option.
        /// </summary>
        public static bool IsDisplayOptionForced(
            Editor.Core.UI.DisplayOption displayOption,
            List<ForcedOption> forcedOptions)
        {
            // Throws ArgumentOutOfRangeException for a property name not among the ten mapped
            // below, so a new display option needs a case there first.
            ForcedOption force = MapDisplayOptionToForcedOption(displayOption);
            // An empty list gives false for every option.
            return forcedOptions.Contains(force);
        }

        public static Dictionary<ForcedOption, bool> CreateForcedOptionsCache(
            Rendering.MatsRenderOptions renderOptions,
            List<ForcedOption> forcedOptions)
        {
            // Records the values before anything is forced; a ForcedOption listed twice makes
            // Dictionary.Add throw ArgumentException.
            var cachedOptions = new Dictionary<ForcedOption, bool>();
            forcedOptions.ForEach(
                forcedOption =>
                    cachedOptions.Add(forcedOption,
                        GetRenderOptionValue(renderOptions, forcedOption)));

            return cachedOptions;
        }

        /// <summary>
        /// Each case reads the flag paired with it in SetRenderOptionValue; an unmapped value
        /// throws instead of returning a default.
        /// </summary>
        private static bool GetRenderOptionValue(
            Rendering.MatsRenderOptions renderOptions,
            ForcedOption forcedOption)
        {
            switch (forcedOption)
            {
                case ForcedOption.Grids:
                    return renderOptions.ShowGrid;
                case ForcedOption.Slabs:
                    return renderOptions.ShowSlabs;
                case ForcedOption.Columns:
                    return renderOptions.ShowColumns;
                case ForcedOption.Nodes:
                    return renderOptions.ShowNodes;
                case ForcedOption.Piles:
                    return renderOptions.ShowPiles;
                case ForcedOption.SlavedAndFixed:
                    return renderOptions.ShowSlavedAndFixed;
                case ForcedOption.Springs:
                    return renderOptions.ShowSprings;
                case ForcedOption.PointLoads:
                    return renderOptions.ShowPointLoads;
                case ForcedOption.AreaLoads:
                    return renderOptions.ShowAreaLoads;
                case ForcedOption.Contours:
                    return renderOptions.ShowContours;
                default:
                    throw new ArgumentOutOfRangeException(nameof(forcedOption));
            }
        }

        /// <summary>
        /// Write counterpart of GetRenderOptionValue with the same case-to-flag pairing; a mismatch
        /// would make ForceRenderOptionValue compare one flag and write another.
        /// </summary>
        private static void SetRenderOptionValue(
            Rendering.MatsRenderOptions renderOptions,
            ForcedOption forcedOption,
            bool value)
        {
            switch (forcedOption)
            {
                case ForcedOption.Grids:
                    renderOptions.ShowGrid = value;
                    return;
                case ForcedOption.Slabs:
                    renderOptions.ShowSlabs = value;
                    return;
                case ForcedOption.Columns:
                    renderOptions.ShowColumns = value;
                    return;
                case ForcedOption.Nodes:
                    renderOptions.ShowNodes = value;
                    return;
                case ForcedOption.Piles:
                    renderOptions.ShowPiles = value;
                    return;
                case ForcedOption.SlavedAndFixed:
                    renderOptions.ShowSlavedAndFixed = value;
                    return;
                case ForcedOption.Springs:
                    renderOptions.ShowSprings = value;
                    return;
                case ForcedOption.PointLoads:
                    renderOptions.ShowPointLoads = value;
                    return;
                case ForcedOption.AreaLoads:
                    renderOptions.ShowAreaLoads = value;
                    return;
                case ForcedOption.Contours:
                    renderOptions.ShowContours = value;
                    return;
                default:
                    throw new ArgumentOutOfRangeException(nameof(forcedOption));
            }
        }

        /// <summary>
        /// Uses nameof on the MatsRenderOptions properties, so the strings are the same ones
        /// DisplayOptionsViewModel gives each DisplayOption and passes to ReflectionHelper.
        /// </summary>
        private static ForcedOption MapDisplayOptionToForcedOption(
            Editor.Core.UI.DisplayOption displayOption)
        {
            switch (displayOption.RenderOptionProperty)
            {
                case nameof(Rendering.MatsRenderOptions.ShowGrid):
                    return ForcedOption.Grids;
                case nameof(Rendering.MatsRenderOptions.ShowSlabs):
                    return ForcedOption.Slabs;
                case nameof(Rendering.MatsRenderOptions.ShowColumns):
                    return ForcedOption.Columns;
                case nameof(Rendering.MatsRenderOptions.ShowNodes):
                    return ForcedOption.Nodes;
                case nameof(Rendering.MatsRenderOptions.ShowPiles):
                    return ForcedOption.Piles;
                case nameof(Rendering.MatsRenderOptions.ShowSlavedAndFixed):
                    return ForcedOption.SlavedAndFixed;
                case nameof(Rendering.MatsRenderOptions.ShowSprings):
                    return ForcedOption.Springs;
                case nameof(Rendering.MatsRenderOptions.ShowPointLoads):
                    return ForcedOption.PointLoads;
                case nameof(Rendering.MatsRenderOptions.ShowAreaLoads):
                    return ForcedOption.AreaLoads;
                case nameof(Rendering.MatsRenderOptions.ShowContours):
                    return ForcedOption.Contours;
                default:
                    // The reported parameter is displayOption, though it is its
                    // RenderOptionProperty string that did not match.
                    throw new ArgumentOutOfRangeException(nameof(displayOption));
            }
        }
    }
}
