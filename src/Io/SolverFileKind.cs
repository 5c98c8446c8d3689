namespace Io
{
    /// <summary>
    /// The files of one solver run; the value is the file number, so kind 22 is mats0022.res.
    /// Paired kinds (service then ultimate, force then displacement, post design then element
    /// forces) must stay next to each other: readers add 1 to reach the second file.
    /// </summary>
    public enum SolverFileKind
    {
        Input = 1,
        SolverOutput = 2,
        Model = 3,
        DesignExecution = 4,
        spOut = 5,
        Contours = 6,
        LoadComboData = 7,
        ElementForceVectorResults = 8,
        Displacements = 9,
        SoilSupportResultantZ = 10,
        SpringSupportResultant = 11,
        PileSupportResultant = 12,
        RestraintNodeResultant = 13,
        SlavedNodeResultant = 14,
        SoilSupportCombinationForceMax = 15,
        SoilSupportCombinationForceMaxUltimate = 16,
        SpringSupportCombinationForceMax = 17,
        SpringSupportCombinationForceMaxUltimate = 18,
        PileSupportCombinationForceMax = 19,
        PileSupportCombinationForceMaxUltimate = 20,
        RestraintsCombinationMomentMax = 21,
        RestraintsCombinationMomentMaxUltimate = 22,
        SlavedNodeCombinationResultantMax = 23,
        SlavedNodeCombinationResultantMaxUltimate = 24,
        SumOfReactionsResults = 25,
        ElementMomentResults = 26,
        CombinationForces = ElementMomentResults,
        ElementDesignMomentResults = 27,
        SoilBearingAndDisplacementResult = 28,
        SoilPressures = SoilBearingAndDisplacementResult,
        MomentEnvelopes = 29,
        DisplacementZResultEnvelope = 30,
        SpringReactions = DisplacementZResultEnvelope,
        SoilSummary = 31,
        ElementResults = SoilSummary,
        PostDesign = 32,
        Design = PostDesign,
        ElementForces = 33,
    }
}
