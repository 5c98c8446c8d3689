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
        Completed,
        ExceededComponentLimitSuggestion,
        Failed,
        FilteringOpeningsCompleted,
        ImportStart,
        ImportingCancelled,
        ImportingCompleted,
        ImportingError,
        MergingCompleted,
        MergingElementsByTraversingConnectivityHierarchies,
        NormalizingCoordinates,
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
        VerifyingMergeDestination,
        VerifyingRangeOfMergeability,

        // The reader and the import window name some steps differently from the loader that
        // relays them: these are the loader's steps under the reader's and the window's names.
        OpeningMatFile = StartedReadingInputFile,
        ParsingMatFile = StartedConvertingModel,
        ValidatingImportedModel = StartedValidatingConvertedModel,
        Merging = StartedMergingSimilarSlabs,
        MergingFasterThanNotMerging = ExceededComponentLimitSuggestion,
        ImportCompleted = ImportingCompleted,
        Error = ImportingError,
        CancelCompleted = ImportingCancelled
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
