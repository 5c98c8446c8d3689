/*
 * Pairs a checked value with a flag telling whether it was exceeded.
 */
namespace Model;

public sealed class ExceedanceCheck {
    public bool Exceeded { get; set; }
    public double Value { get; set; }
}
