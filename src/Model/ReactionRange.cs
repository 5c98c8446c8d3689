/*
 * Tracks the minimum and maximum reaction, each with the load combination that produced it; all
 * four stay null until set.
 */
namespace Model;

internal sealed class ReactionRange {
    public float? ReactionMinValue { get; set; }
    public string ReactionMinValueLdComb { get; set; }
    public float? ReactionMaxValue { get; set; }
    public string ReactionMaxValueLdComb { get; set; }

    /// <summary>
    /// Resets every field to null so the instance can be reused for another range.
    /// </summary>
    public void Clear() {
        ReactionMinValue = null;
        ReactionMinValueLdComb = null;
        ReactionMaxValue = null;
        ReactionMaxValueLdComb = null;
    }
}
