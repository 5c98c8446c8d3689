namespace Model;

/// <summary>
/// IsReactionPresent separates a missing reaction from one whose Fz, Mx and My are all zero.
/// </summary>
public sealed class ReactionValues {
    public bool IsReactionPresent { get; set; }
    public float Fz { get; set; }
    public float Mx { get; set; }
    public float My { get; set; }
}
