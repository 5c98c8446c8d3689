/*
 * Shared builders for the import and export tests. They make a metric model with optional load
 * cases A and B, a combination over those two cases, and a temporary file holding given text.
 */
using System.Collections.Generic;
using System.IO;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

namespace ImportExport.Tests
{
    internal static class TestModels
    {
        /// <summary>
        /// Metric model with case A (Dead, "DL", self weight) and case B (Live, "LL").
        /// </summary>
        public static MainStorageModel WithLoadCases(bool withCases = true)
        {
            var model = new MainStorageModel();
            // Sets SI metric units and the geometry, force and moment attributes for this model.
            model.ModelInfo.UnitSystem = MeldaZa.CoreAssets.Units.UnitSystem.SIMetric;
            model.SIMetricModelAttributes.GeometryDimension = new AttributeData("m", 3);
            model.SIMetricModelAttributes.InternalForceForce = new AttributeData("kN", 2);
            model.SIMetricModelAttributes.InternalForceMoment = new AttributeData("kNm", 2);
            // Passing false gives a model with no load cases, which the load-transfer test then
            // fills itself.
            if (withCases)
            {
                model.LoadCaseDefinitions.Add(new LoadCaseDefinition("A", "DL", true, LoadCaseType.Dead));
                model.LoadCaseDefinitions.Add(new LoadCaseDefinition("B", "LL", false, LoadCaseType.Live));
            }
            return model;
        }

        /// <summary>
        /// Coefficients always go to cases A and B, in that order. Combination("U1", Ultimate, 1.2,
        /// 1.6) gives A 1.2 and B 1.6.
        /// </summary>
        public static LoadCombinationDefinition Combination(string label, LoadCombinationLevel level, double a, double b) =>
            new LoadCombinationDefinition(label, level, new List<LoadCaseCoefficient> { new LoadCaseCoefficient("A", a), new LoadCaseCoefficient("B", b) });

        public static string TempFile(string content = "")
        {
            // GetTempFileName creates an empty file and returns its path. The given text is then
            // written into it, and an empty default gives an empty file.
            string path = Path.GetTempFileName();
            File.WriteAllText(path, content);
            return path;
        }
    }
}
