namespace Model;

/// <summary>
/// Holds a node's vertical displacement and its rotations about the X and Y axes.
/// </summary>
public sealed class NodalDisplacement {
    public int NodeId { get; set; }
    public double DispDz { get; set; }
    public double XRotRx { get; set; }
    public double YRotRy { get; set; }
}
