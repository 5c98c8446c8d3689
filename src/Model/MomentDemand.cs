namespace Model;

/// <summary>
/// Holds moment components for an element or node under a load combination; every numeric field is
/// nullable, so a row may leave element, node or any component unset.
/// </summary>
public sealed class MomentDemand {
    public int? Element { get; set; }
    public int? Node { get; set; }
    public string Dir { get; set; }
    public string LdComb { get; set; }
    public double? Mxx { get; set; }
    public double? Myy { get; set; }
    public double? Mxy { get; set; }
    public double? Mr1 { get; set; }
    public double? Mr2 { get; set; }
    public double? Angle { get; set; }
    public double? Muxuy { get; set; }
}
