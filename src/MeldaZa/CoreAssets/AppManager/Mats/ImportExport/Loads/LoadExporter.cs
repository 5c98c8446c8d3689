/*
 * Writes a text export of concentrated nodal loads in three sections, LOADCASES, POINTS and LOADS,
 * all appended in that order to one shared writer. Export keeps only nodes that carry at least one
 * concentrated load. POINTS and LOADS both number that same list from 1, so a load row's index
 * refers to the matching point row. The result is the writer's accumulated text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Infrastructure.Extensions;

namespace MeldaZa.CoreAssets.AppManager.Mats.ImportExport.Loads {
    public sealed class LoadExporter : ExportFormatBase {
        public string Export(ExportWriter builder, MainStorageModel mainStorageModel) {
            var nodes = mainStorageModel.Nodes.Where(node => node.ConcentratedLoads.Any()).ToList();
            SetLoadCaseDefinitions(builder, mainStorageModel.LoadCaseDefinitions);
            SetPoints(builder, mainStorageModel, nodes);
            SetLoads(builder, mainStorageModel, nodes, mainStorageModel.LoadCaseDefinitions);
            return builder.ToString();
        }

        private void SetLoadCaseDefinitions(ExportWriter builder, IList<LoadCaseDefinition> loadCaseDefinitions) {
            builder.AppendLine("LOADCASES");
            // The self-weight flag is taken from the first definition only; an empty list writes
            // 0.
            int selfWeight = loadCaseDefinitions.Any() && loadCaseDefinitions[0].IsSelfWeightIncluded ? 1 : 0;
            builder.AppendField(selfWeight);
            builder.AppendLine();
            foreach (var loadCaseDefinition in loadCaseDefinitions) {
                builder.AppendField(loadCaseDefinition.LoadCaseType.ToString());
                builder.AppendField(loadCaseDefinition.Label);
                builder.AppendLine();
            }
        }

        private void SetPoints(ExportWriter builder, MainStorageModel mainStorageModel, List<Node> nodes) {
            builder.AppendLine("POINTS");
            // Coordinates use the geometry precision and the invariant culture, so the decimal
            // separator is always a period.
            var format = mainStorageModel.ModelAttributes.GeometryDimension.Precision.AsFloatingPointFormat();
            foreach (var node in nodes) {
                var index = nodes.IndexOf(node) + 1;
                builder.AppendField(index);
                builder.AppendField(node.Location.X.ToString(format, CultureInfo.InvariantCulture));
                builder.AppendField(node.Location.Y.ToString(format, CultureInfo.InvariantCulture));
                builder.AppendLine();
            }
        }

        private void SetLoads(ExportWriter builder, MainStorageModel mainStorageModel, List<Node> nodes, IList<LoadCaseDefinition> loadCaseDefinitions) {
            builder.AppendLine("LOADS");
            // Takes the first character of the case name that sorts last, so cases "A", "B" and
            // "C" give 'C'. It is null when there are no definitions or that case is null, and
            // then only the LOADS header is written.
            char? lastLoadName = loadCaseDefinitions.OrderBy(definition => definition.Case).Select(definition => definition.Case).LastOrDefault()?.FirstOrDefault();
            if (lastLoadName is null) {
                return;
            }
            // Keys are trimmed and upper-cased so single-letter lookups match entries such as "a
            // ". Two cases that normalize to the same key make ToDictionary throw.
            var loadCaseDictionary = loadCaseDefinitions.Where(definition => !string.IsNullOrWhiteSpace(definition.Case)).ToDictionary(definition => definition.Case.Trim().ToUpperInvariant());
            var forcePrecision = mainStorageModel.ModelAttributes.InternalForceForce.Precision.AsFloatingPointFormat();
            var momentPrecision = mainStorageModel.ModelAttributes.InternalForceMoment.Precision.AsFloatingPointFormat();
            for (int i = 0; i < nodes.Count; i++) {
                var node = nodes[i];
                var index = i + 1;
                // Every node gets one row per letter from 'A' up to the last letter, even for
                // letters with no definition or load. With 'C' as the last letter, each node gets
                // three rows.
                for (char loadName = 'A'; loadName <= lastLoadName; loadName++) {
                    var currentLoadName = loadName.ToString();
                    var loadCaseDefinition = loadCaseDictionary.GetValueOrDefault(currentLoadName);
                    // Only the first load whose trimmed case matches, ignoring case, is used for
                    // the row.
                    var pointLoadAssignment = node.ConcentratedLoads.FirstOrDefault(load => string.Equals(load.LoadCase?.Trim(), currentLoadName, StringComparison.OrdinalIgnoreCase));
                    builder.AppendField(index);
                    // The label is null when no definition exists for this letter.
                    builder.AppendField(loadCaseDefinition?.Label);
                    // A missing load writes zero for every component.
                    builder.AppendField((pointLoadAssignment?.Pz ?? 0.0).ToString(forcePrecision, CultureInfo.InvariantCulture));
                    builder.AppendField((pointLoadAssignment?.Mx ?? 0.0).ToString(momentPrecision, CultureInfo.InvariantCulture));
                    builder.AppendField((pointLoadAssignment?.My ?? 0.0).ToString(momentPrecision, CultureInfo.InvariantCulture));
                    builder.AppendLine();
                }
            }
        }
    }
}
