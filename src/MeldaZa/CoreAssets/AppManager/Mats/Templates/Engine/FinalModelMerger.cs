/*
 * Merges a source storage model into a target model. The target is first converted to the source's
 * units. Slab, pile, column and soil definitions are then appended, and any that clash with a
 * label already present are renamed. Each renaming follows that definition kind's references:
 * shapes for slabs, nodes for piles and columns, and slab definitions for soils. Load cases are
 * matched by case, and shapes, nodes and grid lines are appended. Finally the incoming slab
 * definitions get default labels from the merged model. Source objects are moved into the target
 * by reference and changed in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Base;
using MeldaZa.CoreAssets.AppManager.Mats.Projects;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Engine
{
    public sealed class FinalModelMerger
    {
        public MainStorageModel Merge(MainStorageModel target, MainStorageModel source)
        {
            // Convert's result replaces target, so callers must use the model this method returns
            // rather than the one they passed in.
            target = new MatsProjectUnitsConverter().Convert(target, source.ModelInfo.UnitSystem, source.ModelAttributes);
            
            MergeDefinitions(target.SlabDefinitions, source.SlabDefinitions, 
                SlabDefinition.LabelPrefix,  
                (oldLabel, tempLabel) => //SlabLabelUpdater
                {
                    ReplaceLabels(source.Shapes, oldLabel, shape => shape.SlabLabel, shape => shape.SlabLabel = tempLabel);
                },
                replacements => //SlabLabelsUpdater
                {
                    RestoreLabels(replacements, source.Shapes, shape => shape.SlabLabel, (shape, label) => shape.SlabLabel = label);
                });
            
            MergeDefinitions(target.PileDefinitions, source.PileDefinitions, 
                PileDefinition.LabelPrefix, 
                (oldLabel, tempLabel) => //PileLabelUpdater
                {
                    ReplaceLabels(source.Nodes, oldLabel, node => node.PileLabel, node => node.PileLabel = tempLabel);
                },
                replacements => //PileLabelsUpdater
                {
                    RestoreLabels(replacements, source.Nodes, node => node.PileLabel, (node, label) => node.PileLabel = label);
                });
            
            MergeDefinitions(target.ColumnDefinitions, source.ColumnDefinitions, 
                ColumnDefinition.LabelPrefix, 
                (oldLabel, tempLabel) => //ColumnLabelUpdater
                {
                    ReplaceLabels(source.Nodes, oldLabel, node => node.ColumnLabel, node => node.ColumnLabel = tempLabel);
                },
                replacements => //ColumnLabelsUpdater
                {
                    RestoreLabels(replacements, source.Nodes, node => node.ColumnLabel, (node, label) => node.ColumnLabel = label);
                });
            
            // Soils come after slabs because soil references live on the source slab definitions.
            // Those same objects are already in target.SlabDefinitions, so renaming them here also
            // updates the merged list.
            MergeDefinitions(target.SoilDefinitions, source.SoilDefinitions, 
                SoilDefinition.LabelPrefix, 
                (oldLabel, tempLabel) => //SoilLabelUpdater
                {
                    ReplaceLabels(source.SlabDefinitions, oldLabel, slab => slab.Soil, slab => slab.Soil = tempLabel);
                },
                replacements => //SoilLabelsUpdater
                {
                    RestoreLabels(replacements, source.SlabDefinitions, slab => slab.Soil, (slab, label) => slab.Soil = label);
                });
            
            foreach (var lcdA in source.LoadCaseDefinitions)
            {
                // A match keeps the target's load case object but overwrites its type and label
                // with the source's values. With no match, the source object itself is added.
                var lcdB = target.LoadCaseDefinitions.FirstOrDefault(lcd => LabelComparer.AreEqual(lcd.Case, lcdA.Case));
                if (lcdB == null)
                {
                    target.LoadCaseDefinitions.Add(lcdA);
                }
                else
                {
                    lcdB.LoadCaseType = lcdA.LoadCaseType;
                    lcdB.Label = lcdA.Label;
                }
            }

            // This appending happens after every renaming pass, so the added shapes and nodes
            // already carry the new definition labels.
            target.Shapes.AddRange(source.Shapes);
            target.Nodes.AddRange(source.Nodes);
            target.GridLines.AddRange(source.GridLines);

            // This checks the whole merged node list, so piles that come from the target alone are
            // enough to clear soil on the incoming slabs.
            var hasPileSupport = target.Nodes.Any(node => !string.IsNullOrWhiteSpace(node.PileLabel));
            ApplyDefaultDefinitions(target, source.SlabDefinitions, hasPileSupport);
            
            return target;
        }

        /// <summary>
        /// For each placeholder-to-new-label pair, it scans every item and gives the new label (the
        /// key) to any item whose label is exactly the placeholder under ordinal comparison.
        /// </summary>
        private void RestoreLabels<T>(
            IDictionary<string, string> replacements,
            ICollection<T> items, 
            Func<T, string> getLabel, 
            Action<T, string> setLabel)
        {
            foreach (var kvp in replacements)
            {
                foreach (var item in items)
                {
                    if (string.Equals(getLabel(item), kvp.Value, StringComparison.Ordinal))
                    {
                        setLabel(item, kvp.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Matches references with LabelComparer rather than plain equality, and lets the callback
        /// write the placeholder.
        /// </summary>
        private void ReplaceLabels<T>(
            IList<T> items,
            string label,
            Func<T, string> getLabel,
            Action<T> replace)
        {
            foreach (var item in items)
            {
                if (LabelComparer.AreEqual(getLabel(item), label))
                {
                    replace(item);
                }
            }
        }

        /// <summary>
        /// Appends source definitions to the target. A clashing label gets a new label from
        /// UniquenessHelper, and its references move in two steps: original label to placeholder
        /// now, then placeholder to new label once every definition has been handled.
        /// </summary>
        private void MergeDefinitions<T>(
            IList<T> target, 
            IList<T> source, 
            string labelPrefix, 
            Action<string, string> replaceLabel, 
            Action<IDictionary<string, string>> restoreLabels) where T : class, ILabeledDefinition
        {
            var labelsA = target.Select(definition => definition.Label).ToList();
            var labelsReplacementCache = new Dictionary<string, string>();
            foreach (var item in source)
            {
                // labelsA grows with each appended label, so two source definitions sharing a
                // label also trigger a rename, not only a clash with the target.
                if (labelsA.Contains(item.Label))
                {
                    var label = UniquenessHelper.GetNextLabel(labelsA, labelPrefix);
                    // The placeholder is a fresh GUID in 32-hex-digit form. Example: source has S1
                    // and S2 and target has S1. If S1's new label were S2, renaming its shapes
                    // straight to S2 would mix them with the shapes of source S2, which may be
                    // renamed in turn. The placeholder keeps the two sets apart.
                    var originalLabelValue = Guid.NewGuid().ToString("N");
                    labelsReplacementCache.Add(label, originalLabelValue);
                    replaceLabel(item.Label, originalLabelValue);
                    
                    item.Label = label;
                }
                
                labelsA.Add(item.Label);
                target.Add(item);
            }
            
            // Runs only after the loop, so no reference is set to a final label while other
            // renames can still match it.
            restoreLabels(labelsReplacementCache);
        }

        /// <summary>
        /// Only the incoming slab definitions get defaults. Each default is the label of the first
        /// definition in the merged model, or null when that list is empty.
        /// </summary>
        private void ApplyDefaultDefinitions(MainStorageModel model, IList<SlabDefinition> slabDefinitions, bool hasPileSupport)
        {
            foreach (var sd in slabDefinitions)
            {
                if (hasPileSupport)
                {
                    // Any pile label anywhere in the merged nodes clears soil, even a soil the
                    // slab already had.
                    sd.Soil = null;
                }
                else
                {
                    if (string.IsNullOrWhiteSpace(sd.Soil))
                    {
                        sd.Soil = model.SoilDefinitions.FirstOrDefault()?.Label;
                    }
                }
                                
                if (string.IsNullOrWhiteSpace(sd.Concrete))
                {
                    sd.Concrete = model.ConcreteDefinitions.FirstOrDefault()?.Label;
                }

                if (string.IsNullOrWhiteSpace(sd.DesignParameters))
                {
                    sd.DesignParameters = model.DesignParametersDefinitions.FirstOrDefault()?.Label;
                }
                                
                if (string.IsNullOrWhiteSpace(sd.Reinforcement))
                {
                    sd.Reinforcement = model.ReinforcementDefinitions.FirstOrDefault()?.Label;
                }
            }
        }
    }
}
