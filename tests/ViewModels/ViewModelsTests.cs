/*
 * Checks two model-side helpers, the pile spring constant calculator and the CTI export limits, in
 * both unit systems. Model builds a default storage model for a unit system under ACI 318-14 and
 * converts it to a MatsModel with its own undo manager, so each test works on a model no other
 * test touches.
 */
using System;
using System.Linq;
using App.Factories;
using App.ModelMapping;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo;
using MeldaZa.CoreAssets.Units;
using MeldaZa.Products.Mats.Model;
using MeldaZa.Products.Mats.Storage;
using MeldaZa.Products.Mats.ViewModels.ExportCTI;
using MeldaZa.Products.Mats.ViewModels.ProjectData;
using Xunit;

namespace Program.Tests.ViewModels
{
    public class ViewModelsTests
    {
        private static MatsModel Model(UnitSystem unitSystem) =>
            new StorageModelConverter(new DefaultUndoManager(), new ApplicationFacade())
                .Convert(ModelFactory.Create(unitSystem, DesignCodeId.ACI31814));

        [Theory]
        [InlineData(UnitSystem.USCustomary)]
        [InlineData(UnitSystem.SIMetric)]
        public void PileSpringConstantIsCalculatedInTheModelUnitsAndRounded(UnitSystem unitSystem)
        {
            var model = Model(unitSystem);
            var pile = model.PileDefinitions.First();
            // Auto-calculation on; with it off the calculator returns null, as the next test
            // shows.
            pile.IsSpringAutoCalculated = true;
            var calculator = new PileSpringConstantCalculator(model);

            var spring = calculator.CalculateSpringConstant(pile).Value;
            // Doubling Young's modulus of the same pile must give a larger spring constant.
            pile.YoungModulus *= 2;
            var stifferSpring = calculator.CalculateSpringConstant(pile).Value;

            Assert.True(spring > 0);
            // The result already equals itself rounded to the precision of the model's pile spring
            // constant unit.
            Assert.Equal(Math.Round(spring, model.Units.PilesSpringConstant.Precision), spring);
            Assert.True(stifferSpring > spring);
        }

        [Fact]
        public void PileSpringConstantIsKeptWhenNotAutoCalculated()
        {
            var model = Model(UnitSystem.USCustomary);
            var pile = model.PileDefinitions.First();
            pile.IsSpringAutoCalculated = false;

            Assert.Null(new PileSpringConstantCalculator(model).CalculateSpringConstant(pile));
        }

        [Fact]
        public void CtiExportLimitsFollowTheUnitSystem()
        {
            var english = new CtiHelper(UnitSystem.USCustomary);
            var metric = new CtiHelper(UnitSystem.SIMetric);

            // 30 fails ValidateFc in US customary units and MakeValidFc gives 12.0 for it; in SI
            // 30 passes, while 5 is turned into 13.79.
            Assert.Equal(12.0, english.MakeValidFc(30));
            Assert.Equal(13.79, metric.MakeValidFc(5));
            Assert.True(metric.ValidateFc(30).IsValid);
            Assert.False(english.ValidateFc(30).IsValid);
            // A clear cover of zero is rejected.
            Assert.False(english.ValidateClearCover(0).IsValid);
            Assert.Equal("ksi", english.PressureUnit);
        }
    }
}
