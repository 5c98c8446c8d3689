namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel
{
    /// <summary>
    /// Written for the gap: the kind of load combinations results are read for; the value indexes
    /// the per-kind arrays of the solver results.
    /// </summary>
    public enum CombinationType
    {
        Service = 0,
        Ultimate = 1
    }
}
