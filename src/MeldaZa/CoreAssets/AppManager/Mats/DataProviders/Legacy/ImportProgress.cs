namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy
{
    // The stages reported while a legacy project is imported and merged.

    /// <summary>
    /// Stage of a legacy import, reported through ImportProgressEventArgs.
    /// </summary>
    public enum ImportProgress
    {
        // Declared in the order the steps are reported, as the import window shows step
        // (int)progress + 1 and indents the steps after ImportStart. Completed and Failed only
        // tell the loader how the reader's run ended.
        Completed,
        Failed,
        ImportStart,
        StartedReadingInputFile,
        StartedConvertingModel,
        StartedValidatingConvertedModel,
        StartedMergingSimilarSlabs,
        VerifyingMergeDestination,
        VerifyingRangeOfMergeability,
        NormalizingCoordinates,
        RemovingDuplicatedZinterfaces,
        BuildingUsedPointsCollections,
        BuildingConnectivityHierarchies,
        MergingElementsByTraversingConnectivityHierarchies,
        RemappingReferences,
        StartedConstructionGridOfCells,
        StartedSearchingForEmptyCells,
        StartedSearchingForSolidCells,
        StartedMergingShapes,
        StartedMergingOpenings,
        StartedOrderingShapes,
        StartedFilteringOpenings,
        FilteringOpeningsCompleted,
        ExceededComponentLimitSuggestion,
        MergingCompleted,
        ImportingCompleted,
        ImportingError,
        ImportingCancelled,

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
