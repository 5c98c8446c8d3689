namespace Model;

/// <summary>
/// Holds a node's vertical displacement Dz together with an ExceedanceCheck for Qz.
/// </summary>
public sealed class NodalCheck {
    public int Node { get; set; }
    public double Dz { get; set; }
    public ExceedanceCheck Qz { get; set; }
}
