/*
 * Holds one resolved unit for each kind of quantity in a template. TemplateParser.ParseUnits fills
 * it, and the parser's GetUnit reads only StructureDimension and SectionDimension from it.
 */
using MeldaZa.CoreAssets.Units.UnitSets;

namespace ModelSupport
{
    public sealed class ResolvedUnits
    {
        public IUnit StructureDimension { get; set; }
        public IUnit SectionDimension { get; set; }
        public IUnit Force { get; set; }
        public IUnit SoilStress { get; set; }
        public IUnit SoilSubgradeModulus { get; set; }
        public IUnit Moment { get; set; }
        public IUnit ForceArea { get; set; }
        public IUnit YoungModulus { get; set; }
        public IUnit LinearStifness { get; set; }
    }
}
