namespace MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours
{
    /// <summary>
    /// Which contour builder draws: TTMC and WinMat have their own, every other value uses
    /// ContourDrawer.
    /// </summary>
    public enum ContourAlgorithm
    {
        USE = 0,
        USE_TRIANGLE = USE,
        TTMC = 1,
        WinMat = 2,
        F = 3,
        World = 4,
    }

    public enum ContourColorTable
    {
        Standard = 0,
        RAINBOW = Standard,
        Alternate = 1,
    }

    /// <summary>
    /// The kind of contour; the value is the kind the contour file is read with (0 envelope or
    /// design records, 1 service combinations, 2 ultimate combinations).
    /// </summary>
    public enum ContourSelectionType
    {
        Envelope = 0,
        Design = Envelope,
        Service = 1,
        Ultimate = 2,
        SectionAction = 3,
        Pressure = 4,
        TOP = 5,
        TOP_REINFORCEMENT_COVER = TOP,
        BOTTOM = 6,
        BOTTOM_REINFORCEMENT_COVER = BOTTOM,
    }

    /// <summary>
    /// The record of a combination's group in the contour file: service has displacement and
    /// soil pressure, ultimate has displacement and the five moments.
    /// </summary>
    public enum ContourSubSelection
    {
        Displacment = 0,
        MaxMin = Displacment,
        SoilPressure = 1,
        VALUES = SoilPressure,
        StressMxx = 1,
        StressMyy = 2,
        StressMxy = 3,
        StressMr1 = 4,
        StressMr2 = 5,
    }

    /// <summary>
    /// The rebar layer a reinforcement cover contour shows, compared with Selected.
    /// </summary>
    public enum CoverSelection
    {
        TOP_REBAR = 0,
    }
}
