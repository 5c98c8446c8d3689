namespace Model;

/// <summary>
/// Holds a node's extreme downward and upward displacements, each with its load combination, all
/// nullable.
/// </summary>
public sealed class VerticalDisplacement {
    public int NodeId { get; set; }
    public double? DownwardDz { get; set; }
    public string DownwardLdComb { get; set; }
    public double? UpwardDz { get; set; }
    public string UpwardLdComb { get; set; }
}
