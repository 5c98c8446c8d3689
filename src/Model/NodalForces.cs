namespace Model;

/// <summary>
/// Holds the vertical forces at a node from soil, springs, piles, restraints and slaved nodes, with
/// moments for the last two; every value is nullable and may stay unset.
/// </summary>
public sealed class NodalForces {
    public int NodeId { get; set; }
    public float? SoilFz { get; set; }
    public float? SpringFz { get; set; }
    public float? PileFz { get; set; }
    public float? RestraintFz { get; set; }
    public float? RestraintMx { get; set; }
    public float? RestraintMy { get; set; }
    public float? SlavedNodeFz { get; set; }
    public float? SlavedNodeMx { get; set; }
    public float? SlavedNodeMy { get; set; }
}
