namespace MeldaZa.CoreAssets.AppManager.Mats.Core
{
    // The design codes the facades, converters and product model name.

    /// <summary>
    /// Design code of a model; Default is the zero value, an unset code, and reads as an ACI code.
    /// </summary>
    public enum DesignCodeId
    {
        ACI31802 = 0,
        Default = ACI31802,
        ACI31805,
        ACI31808,
        ACI31811,
        ACI31814,
        CSAA23394,
        CSAA23304,
        CSAA23314
    }
}
