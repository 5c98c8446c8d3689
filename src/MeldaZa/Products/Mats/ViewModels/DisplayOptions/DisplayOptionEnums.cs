/*
 * Names shared by the two enums do not share values: ForcedOption.Slabs is 1 but ScopeType.Slabs
 * is 4, so convert between them by name, not by integer cast.
 */
namespace MeldaZa.Products.Mats.ViewModels.DisplayOptions
{
    public enum ForcedOption
    {
        Grids,
        Slabs,
        Columns,
        Nodes,
        Piles,
        SlavedAndFixed,
        Springs,
        PointLoads,
        AreaLoads,
        Contours
    }

    public enum ScopeType
    {
        Grids,
        Piles,
        Columns,
        Nodes,
        Slabs,
        PointLoads,
        AreaLoads,
        Restraints,
        Execute,
        Contours,
        ModelDisplay,
        Select,
        NonDrawingScope
    }    
}
