namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy
{
    // Written for the gap: the stages reported while a legacy project is imported and merged.

    /// <summary>
    /// Stage of a legacy import, reported through ImportProgressEventArgs.
    /// </summary>
    public enum ImportProgress
    {
        BuildingConnectivityHierarchies,
        BuildingUsedPointsCollections,
        CancelCompleted,
        Completed,
        Error,
        ExceededComponentLimitSuggestion,
        Failed,
        FilteringOpeningsCompleted,
        ImportCompleted,
        ImportStart,
        ImportingCancelled,
        ImportingCompleted,
        ImportingError,
        Merging,
        MergingCompleted,
        MergingElementsByTraversingConnectivityHierarchies,
        MergingFasterThanNotMerging,
        NormalizingCoordinates,
        OpeningMatFile,
        ParsingMatFile,
        RemappingReferences,
        RemovingDuplicatedZinterfaces,
        StartedConstructionGridOfCells,
        StartedConvertingModel,
        StartedFilteringOpenings,
        StartedMergingOpenings,
        StartedMergingShapes,
        StartedMergingSimilarSlabs,
        StartedOrderingShapes,
        StartedReadingInputFile,
        StartedSearchingForEmptyCells,
        StartedSearchingForSolidCells,
        StartedValidatingConvertedModel,
        ValidatingImportedModel,
        VerifyingMergeDestination,
        VerifyingRangeOfMergeability
    }

    /// <summary>
    /// Stage of SimilarSlabsMerger, raised through its MergeProgressUpdated event.
    /// </summary>
    public enum MergeProgressEventArgs
    {
        BuildingCells,
        BuildingConnectivityHierarchies,
        BuildingExcludedSlabs,
        BuildingSimilarSlabs,
        BuildingUsedPointsCollections,
        CalculatingBoundsForMergedSlabs,
        Completed,
        MergingElementsByTraversingConnectivityHierarchies,
        MergingNonIntersectedSlabs,
        MergingShapes,
        NormalizingCoordinates,
        RemappingReferences,
        RemovingDuplicatedZinterfaces,
        Start,
        VerifyingMergeDestination,
        VerifyingRangeOfMergeability
    }
}
