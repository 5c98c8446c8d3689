namespace MeldaZa.CoreAssets.AppManager.Mats.ImportExport.CTI
{
    /// <summary>
    /// Run mode written into the CTI files: design the reinforcement, or investigate a given one.
    /// </summary>
    public enum CtiRunOption
    {
        Design,
        Investigation
    }
}
