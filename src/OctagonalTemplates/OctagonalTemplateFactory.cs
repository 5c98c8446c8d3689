/*
 * Builds template data: a default package that lists template groups and file paths, and two
 * octagonal mat template definitions. CreatePlainOctagonalTemplate fills a new TemplateDefinition
 * with header text, both unit systems, the T and L parameters, a geometry script and the soil,
 * column and point-load sets. CreateOctagonalTemplate calls it, then replaces the name, display
 * order and script and adds area loads, piles and a soil at the base of the piles. Each private
 * Add or Apply helper makes one section of the given template visible and appends a US customary
 * entry and a metric entry to it. The labels the helpers create, such as Soil1, Col1, Pile1 and
 * load cases A and B, are the same strings the geometry scripts look up, so renaming only one side
 * breaks that match.
 */
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;
using MeldaZa.CoreAssets.Units.UnitSets;
using System;
using System.Collections.Generic;

using System.Linq;

namespace OctagonalTemplates
{
    /// <summary>
    /// Templates creation class, in which all the methodes needed to generate different templates are written
    /// </summary>
    static class OctagonalTemplateFactory
    {
        #region Methods 

        /// <summary>
        /// Appends one US customary soil and one metric soil, both named Soil1, so the Soil1 label
        /// in the geometry scripts has an entry in either unit system.
        /// </summary>
        static private void AddSoils(TemplateDefinition template)
        {
            // Soils
            template.Soil.IsVisible = true;
            template.Soil.Soils.Add(new SoilSpecs(UnitSystemSpecs.USCustomary, "Soil1", 75, 15));
            template.Soil.Soils.Add(new SoilSpecs(UnitSystemSpecs.Metric, "Soil1", 11800, 720));
        }
        /// <summary>
        /// Adds the same pair of soil values as AddSoils, but in the SoilAtBaseOfPiles section and
        /// under a name the caller chooses. CreateOctagonalTemplate passes Soil2, a name that is
        /// defined only in this section, while the slab and the pile keep Soil1.
        /// </summary>
        static private void AddSoilAtBaseOfPiles(TemplateDefinition template, string soilName = "Soil1")
        {
          
            // Soil
            template.SoilAtBaseOfPiles.IsVisible = true;
            template.SoilAtBaseOfPiles.Soils.Add(new SoilSpecs(UnitSystemSpecs.USCustomary, soilName, 75, 15));
            template.SoilAtBaseOfPiles.Soils.Add(new SoilSpecs(UnitSystemSpecs.Metric, soilName, 11800, 720));
        }
        /// <summary>
        /// Adds one area load set per unit system, each with a Wz (Dead) load under case A and a Wz
        /// (Live) load under case B, all with negative values. The modified octagonal script lists
        /// loads A and B on its shape, and that is where these cases come into use.
        /// </summary>
        static private void AddAreaLoads(TemplateDefinition template)
        {
            // Surface load - Set 1
            template.AreaLoads.IsVisible = true;
            // Both sets use DesignCodeSpecs.All, so only the unit system argument tells them
            // apart.
            var areaLoadSet = new AreaLoadSet(DesignCodeSpecs.All, UnitSystemSpecs.USCustomary);
            areaLoadSet.Loads.Add(new AreaLoadSpecs("Wz (Dead)", "A", -50));
            areaLoadSet.Loads.Add(new AreaLoadSpecs("Wz (Live)", "B", -200));

            template.AreaLoads.LoadSets.Add(areaLoadSet);

            // Surface load - Set 2
            areaLoadSet = new AreaLoadSet(DesignCodeSpecs.All, UnitSystemSpecs.Metric);
            // The variable now points to a new metric set. The US set added above stays in
            // LoadSets unchanged.
            areaLoadSet.Loads.Add(new AreaLoadSpecs("Wz (Dead)", "A", -2400));
            areaLoadSet.Loads.Add(new AreaLoadSpecs("Wz (Live)", "B", -9580));

            template.AreaLoads.LoadSets.Add(areaLoadSet);
        }
        /// <summary>
        /// Adds one column set per unit system, each with two Col1 entries that differ by type. One
        /// is a rectangle with both sizes given; the other is round, with 0.0 as its first size and
        /// the size in the second. The scripts refer to the column only by the name Col1.
        /// </summary>
        static private void AddColumns(TemplateDefinition template)
        {
            // Columns - Set 1 - US
            template.Columns.IsVisible = true;
            var cSet = new ColumnSet(DesignCodeSpecs.All, UnitSystemSpecs.USCustomary);
            cSet.Add(new ColumnSpecs("Col1", TemplateColumnType.Rectangle, 20.0, 20.0));
            cSet.Add(new ColumnSpecs("Col1", TemplateColumnType.Round, 0.0, 20.0));

            template.Columns.ColumnsSets.Add(cSet);

            // Columns - Set 1 - SI
            cSet = new ColumnSet(DesignCodeSpecs.All, UnitSystemSpecs.Metric);
            cSet.Add(new ColumnSpecs("Col1", TemplateColumnType.Rectangle, 510.0, 510.0));
            cSet.Add(new ColumnSpecs("Col1", TemplateColumnType.Round, 0.0, 510.0));

            template.Columns.ColumnsSets.Add(cSet);
        }
        /// <summary>
        /// Adds the point load cases that the scripts attach to nodes: Dead under case A and Live
        /// under case B, one set per unit system. The last argument is 0.0 for every load here.
        /// </summary>
        static private void AddPointLoads(TemplateDefinition template)
        {
            // Point loads  - Set 1 - US
            template.PointLoads.IsVisible = true;
            var pLSet = new PointLoadsSet(DesignCodeSpecs.All, UnitSystemSpecs.USCustomary);
            pLSet.Loads.Add(new PointLoadSpecs("Dead", "A", -100, 25.0, 0.0));
            pLSet.Loads.Add(new PointLoadSpecs("Live", "B", -50, 10.0, 0.0));

            template.PointLoads.LoadSets.Add(pLSet);

            // Point loads -Set 1 - SI
            pLSet = new PointLoadsSet(DesignCodeSpecs.All, UnitSystemSpecs.Metric);
            pLSet.Loads.Add(new PointLoadSpecs("Dead", "A", -445, 34.0, 0.0));
            pLSet.Loads.Add(new PointLoadSpecs("Live", "B", -222.5, 13.5, 0.0));

            template.PointLoads.LoadSets.Add(pLSet);
        }

        /// <summary>
        /// Uses the same cases, names and first four values as AddPointLoads. Only the last
        /// argument differs: it equals the one before it, for example 25.0 and 25.0 for the US dead
        /// load.
        /// </summary>
        static private void AddPointLoadsWithEccentricity(TemplateDefinition template)
        {
            // Point loads  - Set 1 - US
            template.PointLoads.IsVisible = true;
            var pLSet = new PointLoadsSet(DesignCodeSpecs.All, UnitSystemSpecs.USCustomary);
            pLSet.Loads.Add(new PointLoadSpecs("Dead", "A", -100, 25.0, 25.0));
            pLSet.Loads.Add(new PointLoadSpecs("Live", "B", -50, 10.0, 10.0));

            template.PointLoads.LoadSets.Add(pLSet);

            // Point loads -Set 1 - SI
            pLSet = new PointLoadsSet(DesignCodeSpecs.All, UnitSystemSpecs.Metric);
            pLSet.Loads.Add(new PointLoadSpecs("Dead", "A", -445, 34.0, 34.0));
            pLSet.Loads.Add(new PointLoadSpecs("Live", "B", -222.5, 13.5, 13.5));

            template.PointLoads.LoadSets.Add(pLSet);
        }
        /// <summary>
        /// Adds one Pile1 entry per unit system, round and concrete, linked to the soil named by
        /// soilName. The modified script puts Pile1 on the central node, so this name has to match
        /// that script.
        /// </summary>
        static private void AddPiles(TemplateDefinition template, string soilName = "Soil1")
        {
            // Piles
            template.Piles.IsVisible = true;
            var pSet = new PileSet(DesignCodeSpecs.All, UnitSystemSpecs.USCustomary);
            // The US and metric entries are separate literal values, not converted from each
            // other, so a change to one unit system has to be made on both lines.
            pSet.Piles.Add(new PileSpecs("Pile1", TemplatePileType.Round, 24, 0, 0, 0, 40,6, TemplatePileMaterialType.Concrete, true,  soilName, 0.0, 4300));

            template.Piles.PilesSets.Add(pSet);

            // Piles (SI)
            pSet = new PileSet(DesignCodeSpecs.All, UnitSystemSpecs.Metric);
            pSet.Piles.Add(new PileSpecs("Pile1", TemplatePileType.Round, 610, 0, 0, 0, 12.2, 153, TemplatePileMaterialType.Concrete, true, soilName, 0.0, 29700));

            template.Piles.PilesSets.Add(pSet);
        }
        /// <summary>
        /// Adds the metric unit names for each quantity category to the header. A parameter value
        /// tagged with a category, such as T with SectionDimension, uses the unit set here, so T's
        /// metric default of 600 reads as millimetres.
        /// </summary>
        static private void ApplyMetricUnits(TemplateDefinition template)
        {
            TemplateUnits tempUn = new TemplateUnits(UnitSystemSpecs.Metric)
            {
                StructureDimension = UnitSymbolProvider.Meter.Name,
                SectionDimension = UnitSymbolProvider.Millimeter.Name,
                Force = UnitSymbolProvider.Kilonewton.Name,
                SoilStress = UnitSymbolProvider.KilonewtonPerSquareMeter.Name,
                SoilSubgradeModulus = UnitSymbolProvider.KilonewtonPerCubicMeter.Name,
                Moment = UnitSymbolProvider.KilonewtonMeter.Name,
                ForceArea = UnitSymbolProvider.Pascal.Name,
                YoungModulus = UnitSymbolProvider.Megapascal.Name,
                LinearStifness = UnitSymbolProvider.KilonewtonPerMeter.Name
            };

            template.Header.Units.Add(tempUn);

        }
        /// <summary>
        /// US customary counterpart of ApplyMetricUnits, filling the same categories. With it, T's
        /// US default of 24 reads as inches and L's default of 20 reads as feet.
        /// </summary>
        static private void ApplyUSCustomaryUnits(TemplateDefinition template)
        {
            TemplateUnits tempUn = new TemplateUnits(UnitSystemSpecs.USCustomary)
            {
                StructureDimension = UnitSymbolProvider.Foot.Name,
                SectionDimension = UnitSymbolProvider.Inch.Name,
                Force = UnitSymbolProvider.KilopoundForce.Name,
                SoilStress = UnitSymbolProvider.KiloPoundForcePerSquareFoot.Name,
                SoilSubgradeModulus = UnitSymbolProvider.KilopoundForcePerCubicFoot.Name,
                Moment = UnitSymbolProvider.FootKilopoundForce.Name,
                ForceArea = UnitSymbolProvider.PoundForcePerSquareFoot.Name,
                YoungModulus = UnitSymbolProvider.KiloPoundForcePerSquareInch.Name,
                LinearStifness = UnitSymbolProvider.KilopoundForcePerFoot.Name
            };

            template.Header.Units.Add(tempUn);
        }
        /// <summary>
        /// Builds the package index that groups template files for display. Groups and the
        /// templates inside a group have Order values spaced 100 apart (0, 100, 200 and so on),
        /// which leaves room to place a new entry between two existing ones without renumbering
        /// them.
        /// </summary>
        static public TemplatesPackage CreateDefaultPackage()
        {
            var pack = new TemplatesPackage()
            {
                Order = 0,
                Groups =
                            {
                                // Single footings
                                new TemplatesGroup()
                                {
                                    Key = "Single_Footings",
                                    Name = new LocalizableProperty(new LocalizableString[]
                                        {
                                            new LocalizableString("Single Footings")
                                        }),
                                    DiplayColumnsCount = 3,
                                    Order = 0,
                                    IsVisible = true,
                                    Templates = new List<TemplatesGroupTemplateReference>()
                                        {
                                            new TemplatesGroupTemplateReference()
                                            {
                                                // Each path starts with .\ and is relative, so it
                                                // resolves against whatever base directory the
                                                // package is read from.
                                                Path = @".\Rectangular.matt",
                                                Name = new LocalizableProperty(new LocalizableString[]
                                                {
                                                    new LocalizableString("Rectangular")
                                                }),
                                                Order = 0
                                            },
                                            new TemplatesGroupTemplateReference()
                                            {
                                                Path = @".\Octagonal.matt",
                                                Name = new LocalizableProperty(new LocalizableString[]
                                                {
                                                    new LocalizableString("Octagonal")
                                                }),
                                                Order = 100
                                            }
                                            ,
                                            new TemplatesGroupTemplateReference()
                                            {
                                                Path = @".\Circular.matt",
                                                Name = new LocalizableProperty(new LocalizableString[]
                                                {
                                                    new LocalizableString("Circular")
                                                }),
                                                Order = 200
                                            }
                                        }
                                },

                                // Mat and strips footings
                                new TemplatesGroup()
                                {
                                    Key = "Mat_And_Strip_Footings",
                                    Name = new LocalizableProperty(new LocalizableString[]
                                        {
                                            new LocalizableString("Mat & Strip Footings")
                                        }),
                                    DiplayColumnsCount = 3,
                                    Order = 100,
                                    IsVisible = true,
                                    Templates = new List<TemplatesGroupTemplateReference>()
                                        {
                                            new TemplatesGroupTemplateReference()
                                            {
                                                // The Mat reference is the only one that sets no
                                                // Order, so it takes the property's default value.
                                                Path = @".\Mat.matt",
                                                Name = new LocalizableProperty(new LocalizableString[]
                                                {
                                                    new LocalizableString("Mat")
                                                })
                                            }
                                        }
                                },

                                // Tank foundations
                                new TemplatesGroup()
                                {
                                    Key = "Tank_Foundations",
                                    Name = new LocalizableProperty(new LocalizableString[]
                                        {
                                            new LocalizableString("Tank Foundations")
                                        }),

                                    DiplayColumnsCount = 3,
                                    Order = 200,
                                    IsVisible = true,
                                    Templates = new List<TemplatesGroupTemplateReference>()
                                        {
                                        }
                                },

                                // Pile caps
                                new TemplatesGroup()
                                {
                                    Key = "Pile_Caps",
                                    Name = new LocalizableProperty(new LocalizableString[]
                                        {
                                            new LocalizableString("Pile Caps")
                                        }),

                                    DiplayColumnsCount = 3,
                                    Order = 300,
                                    IsVisible = true,
                                    Templates = new List<TemplatesGroupTemplateReference>()
                                        {
                                        }
                                },

                                // Circular towers
                                new TemplatesGroup()
                                {
                                    Key = "Circular_Towers",
                                    Name = new LocalizableProperty(new LocalizableString[]
                                        {
                                            new LocalizableString("Circular Towers")
                                        }),

                                    DiplayColumnsCount = 3,
                                    Order = 400,
                                    IsVisible = true,
                                    Templates = new List<TemplatesGroupTemplateReference>()
                                        {
                                        }
                                }
                    }
            };


            return pack;
        }
        #endregion Methodes
    
        /// <summary>
        /// The plain octagonal mat: an octagon of size L and thickness T on Soil1, one column at
        /// its centre carrying the point loads, and a grid line on each edge of the bounding
        /// square. CreateOctagonalTemplate builds on it.
        /// </summary>
        public static TemplateDefinition CreatePlainOctagonalTemplate()
        {
            // Each call builds a new TemplateDefinition, so CreateOctagonalTemplate can change the
            // one it receives without affecting any other template.
            var template = new TemplateDefinition();
            template.Header.Name.Values.Add(new LocalizableString("Octagonal"));
            template.Header.Description.Values.Add(new LocalizableString("Octagonal mat with a central column."));
            template.Header.Version = new Version(1, 0, 0);
            template.Header.EngineVersion = new Version(1, 0, 0);
            template.Header.DisplayOrder = 2;
            // Both unit systems are added here, to match the US and metric values that each
            // parameter and helper adds below.
            ApplyUSCustomaryUnits(template);
            ApplyMetricUnits(template);

            // T is the slab thickness (in, mm) and L the side of the square holding the octagon
            // (ft, m).
            template.Dimensions.IsVisible = true;
            // The parameter itself is marked UnitSystemSpecs.All. Each value added to it carries
            // its own unit system, a unit category, a condition string and the message tied to
            // that condition.
            var thickness = new TemplateParameter(DesignCodeSpecs.All, UnitSystemSpecs.All, "T");
            thickness.Name.Values.Add(new LocalizableString("Thickness"));
            thickness.Add(new TemplateParameterValueSpecs(UnitSystemSpecs.USCustomary, 24, TemplateValueUnitType.SectionDimension, "T > 0", new LocalizableString("The thickness must be greater than zero.")));
            thickness.Add(new TemplateParameterValueSpecs(UnitSystemSpecs.Metric, 600, TemplateValueUnitType.SectionDimension, "T > 0", new LocalizableString("The thickness must be greater than zero.")));
            template.Dimensions.Parameters.Add(thickness);
            var length = new TemplateParameter(DesignCodeSpecs.All, UnitSystemSpecs.All, "L");
            length.Name.Values.Add(new LocalizableString("Length"));
            length.Add(new TemplateParameterValueSpecs(UnitSystemSpecs.USCustomary, 20, TemplateValueUnitType.StructureDimension, "L > 0", new LocalizableString("The length must be greater than zero.")));
            length.Add(new TemplateParameterValueSpecs(UnitSystemSpecs.Metric, 6, TemplateValueUnitType.StructureDimension, "L > 0", new LocalizableString("The length must be greater than zero.")));
            template.Dimensions.Parameters.Add(length);

            template.Geometry.IsVisible = true;
            // The script uses T and L by the names given to the parameters above, and uses Slab1,
            // Soil1, Col1 and cases A and B, which are created here or by the helpers below. The
            // shape's loads list is empty, so only the node at the origin carries A and B. With
            // the US default L = 20, the grid lines fall at -10 and 10 on each axis.
            template.Geometry.Code.Code = "\r\n\tmodel.slabs.push({ thickness : T, label : 'Slab1', soil: 'Soil1' });\r\n\tvar shape = { slab : 'Slab1', loads: [], geometry: 'polygon' };\r\n\tshape.points = regular_octagon_in_square(0,0, L);\r\n\tmodel.shapes.push(shape);\r\n\tmodel.nodes.push({ x: 0, y:0, column: 'Col1', loads: ['A', 'B']});\r\n\tadd_grid(HORIZONTAL, [-L / 2, L / 2]);\r\n\tadd_grid(VERTICAL, [-L / 2, L / 2]);\r\n";

            // These three calls supply the Soil1, Col1 and A/B names that the script above depends
            // on.
            AddSoils(template);
            AddColumns(template);
            AddPointLoads(template);

            return template;
        }

        /// <summary>
        /// Returns a separate TemplateDefinition; each call starts again from a fresh plain
        /// template.
        /// </summary>
        public static TemplateDefinition CreateOctagonalTemplate()
        {
            // Starts from the CreatePlainOctagonalTemplate template and replaces its name, display
            // order and geometry script, so anything else that method sets carries over unchanged.
            var template       = CreatePlainOctagonalTemplate();

            // Clearing first leaves only one name value; without it, the plain name Octagonal
            // would stay next to the new one.
            template.Header.Name.Values.Clear();
            template.Header.Name.Values.Add(new LocalizableString("Octagonal [MOD]"));
            // DisplayOrder is set to 1, compared with 2 for the plain template.
            template.Header.DisplayOrder = 1;

            // The new script puts cases A and B on the slab shape and adds Pile1 to the central
            // node. It then reads pz, my and mx from model.pointLoads[0] and adds 1, 2 and 3 to
            // them. Those values form an inline case F on a second node at (5, 5), next to case A.
            // Reading index 0 requires the model to hold at least one point load when the script
            // runs.
            template.Geometry.Code.Code = "\r\n\tmodel.slabs.push({ thickness : T, label : 'Slab1', soil: 'Soil1' });\r\n\t\r\n\tvar shape = { slab : 'Slab1', loads: ['A', 'B'], geometry: 'polygon' };\t\r\n\tshape.points = regular_octagon_in_square(0,0, L);\t\r\n\tmodel.shapes.push(shape);\r\n\t\r\n\tmodel.nodes.push({ x: 0, y:0, column: 'Col1', loads: ['A', 'B'], pile: 'Pile1'});\r\n\t\r\n\tadd_grid(HORIZONTAL, [-L / 2, L / 2]);\r\n\tadd_grid(VERTICAL, [-L / 2, L / 2]);\r\n\r\n    var pz = model.pointLoads[0].pz + 1;\r\n    var my = model.pointLoads[0].my + 2;\r\n    var mx = model.pointLoads[0].mx + 3;\r\n  \r\n    model.nodes.push({ x: 5, y:5, column: 'Col1', loads: ['A', { case: 'F', pz:pz, mx:mx, my:my }]});\r\n";
        
            // Area loads are added here because only this script lists A and B on the shape; the
            // plain template's shape has none.
            AddAreaLoads(template);
            // Both soil names are passed explicitly instead of relying on the defaults: the pile
            // is linked to Soil1, while the soil at the base of the piles is named Soil2.
            AddPiles(template, "Soil1");
            AddSoilAtBaseOfPiles(template, "Soil2");

            return template;
        }
    }
}
