namespace Model;

/// <summary>
/// Pairs a numeric value with the design status given to it.
/// </summary>
public sealed class StatusValue {
    public DesignStatus Status { get; set; }

    public double Value { get; set; }
}
