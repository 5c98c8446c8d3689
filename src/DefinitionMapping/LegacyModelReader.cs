/*
 * Reads a legacy model archive from a stream, converts it to a storage model, validates it, and
 * can merge similar slabs, reporting each stage through ImportProgressUpdated. Progress events
 * from the slab merger are translated into the same import-progress events for as long as Read
 * runs. Any failure except cancellation is rewrapped as a ValidationFailureException.
 */
namespace DefinitionMapping {
	using System;
	using ArgumentNullException = System.ArgumentNullException;
	using System.IO;
	using System.Linq;
	using System.Threading;
	using MeldaZa.CoreAssets.Storage.MFC.Abstract;
	using MeldaZa.CoreAssets.AppManager.Mats.Core;
	using MeldaZa.CoreAssets.AppManager.Mats.DataProviders;
	using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy;
	using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
	using MeldaZa.CoreAssets.Infrastructure.Exceptions;
	using MeldaZa.CoreAssets.Infrastructure.Extensions;
	using MeldaZa.CoreAssets.Localizer;
	using MeldaZa.CoreAssets.Units;
	using App.ModelMapping;
	using Conversions;
	using LoadCaseRules;
	using StorageContracts;

	internal sealed class LegacyModelReader : ModelReaderBase {
		/// <summary>
		/// When the parameterless constructor is used this stays default, so it is never cancelled.
		/// </summary>
		private readonly CancellationToken _cancellationToken;
		public LegacyModelReader() {
		}
		public LegacyModelReader( CancellationToken cancellationToken ) {
			_cancellationToken = cancellationToken;
		}
		public event EventHandler<ImportProgressEventArgs> ImportProgressUpdated;

		/// <summary>
		/// Maps each merge stage one-to-one to the import-progress value of the same name; any
		/// stage without a case is silently dropped.
		/// </summary>
		private void MergeProgressUpdated(object sender, MergeProgressEventArgs e) {
			switch (e) {
				case MergeProgressEventArgs.VerifyingMergeDestination: {
					OnImportProgressUpdated( ImportProgress.VerifyingMergeDestination );
					break;
				}
				case MergeProgressEventArgs.VerifyingRangeOfMergeability: {
					OnImportProgressUpdated( ImportProgress.VerifyingRangeOfMergeability );
					break;
				}
				case MergeProgressEventArgs.NormalizingCoordinates: {
					OnImportProgressUpdated( ImportProgress.NormalizingCoordinates );
					break;
				}
				case MergeProgressEventArgs.RemovingDuplicatedZinterfaces: {
					OnImportProgressUpdated( ImportProgress.RemovingDuplicatedZinterfaces );
					break;
				}
				case MergeProgressEventArgs.BuildingUsedPointsCollections: {
					OnImportProgressUpdated( ImportProgress.BuildingUsedPointsCollections );
					break;
				}
				case MergeProgressEventArgs.BuildingConnectivityHierarchies: {
					OnImportProgressUpdated( ImportProgress.BuildingConnectivityHierarchies );
					break;
				}
				case MergeProgressEventArgs.MergingElementsByTraversingConnectivityHierarchies: {
					OnImportProgressUpdated( ImportProgress.MergingElementsByTraversingConnectivityHierarchies );
					break;
				}
				case MergeProgressEventArgs.RemappingReferences: {
					OnImportProgressUpdated( ImportProgress.RemappingReferences );
					break;
				}
			}
		}

		private void OnImportProgressUpdated( ImportProgress importProgress ) {
			ImportProgressUpdated?.Invoke( this, new ImportProgressEventArgs( importProgress ) );
		}

		public ReadResult Read(Stream stream, LegacyModelImportOptions options) {
			if (stream == null) {
				throw new ArgumentNullException( "stream" );
			}
			// Created outside the try so the finally block can detach the handler whatever path
			// leaves the method.
			var similarSlabsMerger = new SimilarSlabsMerger(_cancellationToken);
			try {
				var limits = new MatsLimits();
				var modelConverter = new ModelConverter(options);
				var validator = new StorageModelValidator(limits);
				validator.SkipRulesNotRelatedToImporting = true;
				var archive = new Archive(stream);
				var root = new ProjectArchive();
				similarSlabsMerger.MergeProgressUpdated += MergeProgressUpdated;
                OnImportProgressUpdated(ImportProgress.OpeningMatFile);

                // Cancellation is checked only before reading and before converting; the merger
                // gets the same token for the later stage.
                _cancellationToken.ThrowIfCancellationRequested();
				archive.ReadObject( root );
                OnImportProgressUpdated(ImportProgress.ParsingMatFile);

                _cancellationToken.ThrowIfCancellationRequested();
				var storageModel = modelConverter.Convert(root);

                OnImportProgressUpdated(ImportProgress.ValidatingImportedModel);
				var validationResult = validator.Validate( storageModel );
				// Only the first error's message is kept; the exception thrown here is caught
				// below and rewrapped there.
				if ( validationResult.IsValid == false ) {
					throw new ValidationFailureException( validationResult.Errors.First().ErrorMessage, "{5C075300-8A96-4317-8042-51E8626FA8B5}", true, Component.AppManager, ErrorType.InvalidUserData, ErrorNumber.GenericError );
				}

                var returningStorageModel = storageModel;
                var mergeingIsFaster = false;

                // Strictly greater than the threshold: with a threshold of 1000, a file with 1500
                // thick cells is merged even though merging was not requested, while exactly 1000
                // is not.
                if ( options.MergeSimilarElements == false &&
                     root.CountThickCells() > options.LargeNumberOfElementsThreshold ) {
                    mergeingIsFaster = true;
                    OnImportProgressUpdated(ImportProgress.MergingFasterThanNotMerging);

                }

				if ( options.MergeSimilarElements || mergeingIsFaster ) {
                    // The mesh size is set on the converted model before it is handed to the
                    // merger.
                    storageModel.SolverParameters.MaximumMeshSize = storageModel.ModelInfo.UnitSystem == UnitSystem.USCustomary ? ModelFactory.DefaultMaxMeshSize : ModelFactory.MetricMaxMeshSize;

					OnImportProgressUpdated(ImportProgress.Merging);
					returningStorageModel = similarSlabsMerger.Merge(root, storageModel);
				}
                // Applied to the converted model; when merging ran, the returned model is the
                // merger's result.
                SelfWeightRules.ResetSelfWeight(storageModel);

                return new ReadResult(returningStorageModel, true);
			} catch (OperationCanceledException) {
				throw;
			} catch (Exception ex) {
				var validationFailure = ex as ValidationFailureException;
				if (validationFailure != null && validationFailure.ValidationException) {
					throw new ValidationFailureException( validationFailure.Message, "{A81DF7CB-B950-4F09-AD63-A2014923E444}", Component.AppManager, ErrorType.InvalidUserData, ErrorNumber.GenericError, ex );
				}
				throw new ValidationFailureException( Strings.StringCouldNotLoadTheMat8File.Dot(), "{8DFCD4ED-D998-474B-89E6-0683C475374C}", Component.AppManager, ErrorType.InvalidUserData, ErrorNumber.GenericError, ex );
			}
			finally {
				similarSlabsMerger.MergeProgressUpdated -= MergeProgressUpdated;
			}
		}
	}
}
