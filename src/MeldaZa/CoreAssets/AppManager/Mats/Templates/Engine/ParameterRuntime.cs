/*
 * Pairs one template parameter definition with its value specifications, name and unit, plus a
 * list of selectable options. TemplateEngine reads Definition.Key and ValueSpecs to set and
 * validate script variables. The option list starts empty, is never replaced, and is filled in
 * place through SelectOptions.
 */
#region Using Directives

using System.Collections.Generic;

using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;
using MeldaZa.CoreAssets.Units.UnitSets;

#endregion

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Engine {
    public sealed class ParameterRuntime {
        private readonly IUnit unit;
        private readonly TemplateParameter templateDef;
        private readonly TemplateParameterValueSpecs specs;
        private readonly string name;
        private readonly List<ParameterSelectOption> selectOptions =
            new List<ParameterSelectOption>();

        public ParameterRuntime(
            TemplateParameter definition,
            TemplateParameterValueSpecs valueSpecs,
            string name,
            IUnit unit) {
            templateDef = definition;
            specs = valueSpecs;
            this.name = name;
            this.unit = unit;
        }

        public IUnit Unit => unit;
        public TemplateParameter Definition => templateDef;
        public TemplateParameterValueSpecs ValueSpecs => specs;
        public string Name => name;

        public List<ParameterSelectOption> SelectOptions => selectOptions;
    }
    /// <summary>
    /// One choice of a parameter: the text shown for it and the number it stands for.
    /// </summary>
    public sealed class ParameterSelectOption {
        public string DisplayValue { get; set; }
        public double Value { get; set; }
    }
}
