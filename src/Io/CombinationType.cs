namespace Io
{
    /// <summary>
    /// The kind of load combinations results are read for; the value indexes the per-kind arrays
    /// of the solver results (ComboNumber). The report tables name the same kinds ServiceCombo,
    /// ServiceLoadCombination and UltimateCombo.
    /// </summary>
    public enum CombinationType
    {
        Service = 0,
        Ultimate = 1,
        ServiceCombo = Service,
        ServiceLoadCombination = Service,
        UltimateCombo = Ultimate
    }
}
