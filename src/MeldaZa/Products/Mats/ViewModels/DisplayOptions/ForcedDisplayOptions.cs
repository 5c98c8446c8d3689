/*
 * Lists, per scope, which render options must be shown and which are disabled, and applies the
 * shown list when a scope is selected. ForceDisplayOptions first writes back any values saved by
 * the previous call. It then saves the new scope's current values into RenderOptionsCache and sets
 * each of them to true. That cache on the render options is the only state carried from one call
 * to the next.
 */
using System.Collections.Generic;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace MeldaZa.Products.Mats.ViewModels.DisplayOptions
{
    /// <summary>
    ///     Holds on FORCED display options. If some corresponding scope is rendering(active):
    ///     ---If some of forced options is hidden - then it will be shown forcedly. After scope rendering
    ///     is deactivated, this option will be restored and if it was hidden - it will be hidden.
    ///     ---if some option is not forced,or scope is not active(or isn't exist in this dictionary - at all), then
    ///     there are nothing happens with corresponding option.
    /// </summary>
    internal static class ForcedDisplayOptions
    {
        /// <summary>
        /// Read by the view model to lock options in the panel; ForceDisplayOptions does not
        /// consult this table.
        /// </summary>
        public static Dictionary<ScopeType, List<ForcedOption>> DisabledOptions =
            new Dictionary<ScopeType, List<ForcedOption>>()
            {
                {
                    ScopeType.Execute,
                    ProvideOptions(
                        ForcedOption.AreaLoads,
                        ForcedOption.PointLoads,
                        ForcedOption.SlavedAndFixed,
                        ForcedOption.Springs)
                },
                {
                    ScopeType.Contours,
                    ProvideOptions(
                        ForcedOption.AreaLoads,
                        ForcedOption.PointLoads,
                        ForcedOption.SlavedAndFixed,
                        ForcedOption.Springs,
                        ForcedOption.Slabs)
                },
            };

        public static Dictionary<ScopeType, List<ForcedOption>> ForcedOptions =
            new Dictionary<ScopeType, List<ForcedOption>>()
            {
                {ScopeType.Grids, ProvideOptions(ForcedOption.Grids)},
                {ScopeType.Piles, ProvideOptions(ForcedOption.Piles)},
                {ScopeType.Columns, ProvideOptions(ForcedOption.Columns)},
                {ScopeType.Nodes, ProvideOptions(ForcedOption.Nodes)},
                {ScopeType.Slabs, ProvideOptions(ForcedOption.Slabs)},
                {ScopeType.Execute, ProvideOptions(ForcedOption.Slabs)},
                {ScopeType.PointLoads, ProvideOptions(ForcedOption.Nodes, ForcedOption.PointLoads)},
                {ScopeType.AreaLoads, ProvideOptions(ForcedOption.Slabs, ForcedOption.AreaLoads)},
                {ScopeType.Restraints, ProvideOptions(ForcedOption.Nodes, ForcedOption.Springs, ForcedOption.SlavedAndFixed)}
            };

        public static List<ForcedOption> GetForcedDisplayOptionsForScope(ScopeType scope)
        {
            // A found entry is returned as the same list held in the table, so a caller that
            // changes it changes the table; a missing scope gets a fresh empty list.
            if (!ForcedOptions.TryGetValue(scope, out List<ForcedOption> forcedOptions))
            {
                return new List<ForcedOption>();
            }

            return forcedOptions;
        }

        public static List<ForcedOption> GetDisabledOptionsForScope(ScopeType scope)
        {
            List<ForcedOption> disableOptions = DisabledOptions.GetValueOrDefault(scope);
            return disableOptions ?? new List<ForcedOption>();
        }

        private static List<ForcedOption> ProvideOptions(params ForcedOption[] forcedOptions)
        {
            return new List<ForcedOption>(forcedOptions);
        }
    }

    internal sealed class ForcedDisplayOptionsHelper
    {
        /// <summary>
        ///     Forces display options for corresponding scope type
        /// </summary>
        public static void ForceDisplayOptions(
            Rendering.MatsRenderOptions renderOptions,
            Viewports.API.IViewportsRenderer renderer,
            ScopeType scopeType,
            bool allowRedraw = true)
        {
            // Restoring happens before the snapshot, so the cache records the user's own values.
            // Example: Grids with ShowGrid false caches {Grids: false} and sets the flag true.
            // Switching to Piles with ShowPiles true then sets ShowGrid back to false and caches
            // {Piles: true}. It still redraws, because the restore changed a flag.
            var isDisplayOptionsRestored = RestoreDisplayOptions(renderOptions);
            var wasUpdated = false;
            var forcedOptions = ForcedDisplayOptions.GetForcedDisplayOptionsForScope(scopeType);
            var cache =
                DisplayOptionsHelper.CreateForcedOptionsCache(renderOptions,
                    forcedOptions);

            // Replaced even when the list is empty, so after a scope with no forced options the
            // next call has nothing to restore.
            renderOptions.RenderOptionsCache = cache;

            foreach (ForcedOption forcedOption in forcedOptions)
            {
                var value = DisplayOptionsHelper.ForceRenderOptionValue(renderOptions,
                    forcedOption,
                    true);
                wasUpdated |= value;
            }

            // With allowRedraw false, the caller must redraw itself.
            if (allowRedraw && (isDisplayOptionsRestored || wasUpdated))
            {
                renderer.RedrawAll(true, false);
            }
        }


        /// <summary>
        /// Returns true if any cached value changed a flag; a null cache, as before the first call,
        /// restores nothing, and the cache stays set until the caller replaces it.
        /// </summary>
        private static bool RestoreDisplayOptions(Rendering.MatsRenderOptions renderOptions)
        {
            bool value = false;
            if (renderOptions.RenderOptionsCache == null)
            {
                return false;
            }

            foreach (var displayOption in renderOptions.RenderOptionsCache)
            {
                var restored = DisplayOptionsHelper.ForceRenderOptionValue(renderOptions,
                    displayOption.Key, displayOption.Value);
                value |= restored;
            }

            return value;
        }
    }
}
