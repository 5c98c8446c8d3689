/*
 * Holds one load combination: a label, a Service or Ultimate level, and an ordered list of
 * coefficients, each tied to a load case definition. It can be built from labels and coefficients,
 * or from load case definitions (one coefficient each). It can also be built from a storage-model
 * definition, in which case every stored coefficient is matched by load case to an existing
 * definition model. The add, remove and move methods find a coefficient by the reference identity
 * of its load case, so a list built only through them holds at most one coefficient per definition
 * object. ModelCopy duplicates the list and its coefficient objects for validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JetBrains.Annotations;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.Products.Mats.Model.Entities.API;
using MeldaZa.Products.Mats.Model.Validation.API;
using MeldaZa.Products.Mats.Model.Validation.Core;

namespace MeldaZa.Products.Mats.Model.Entities
{
    [PublicAPI]
    [ValidatorSource(typeof(ILoadCombinationValidator), false)]
    public sealed class LoadCombinationDefinitionModel : ValidatableDefinitionBase, INotifyPropertyChanged,
        IDefinition, ILoadCombinationDefinitionGridRow
    {
        #region Mutable members
        private string label;
        /// <summary>
        /// Order matters: MoveLoadCaseCoefficient reorders this list.
        /// </summary>
        private readonly List<LoadCaseCoefficientModel> loadCaseCoefficients;
        private LoadCombinationLevel loadCombinationLevel;
        #endregion


        #region Constructors

        /// <summary>
        /// Uses the Service level and keeps the given coefficient objects as they are.
        /// </summary>
        public LoadCombinationDefinitionModel(string label, IEnumerable<LoadCaseCoefficientModel> loadCaseCoefficients)
            : this(label, LoadCombinationLevel.Service, loadCaseCoefficients)
        {
        }

        public LoadCombinationDefinitionModel(string label, IEnumerable<LoadCaseDefinitionModel> loadCaseDefinitions)
        {
            // The label is stored before the null check, so a null label is accepted here.
            this.label = label;
            if (loadCaseDefinitions == null)
            {
                throw new ArgumentNullException("loadCaseDefinitions");
            }
            loadCombinationLevel = LoadCombinationLevel.Service;
            loadCaseCoefficients = new List<LoadCaseCoefficientModel>();
            foreach (LoadCaseDefinitionModel loopLoadCaseDefinition in loadCaseDefinitions)
            {
                // Goes through AddLoadCaseCoefficient, so a definition repeated in the input
                // yields a single coefficient.
                this.AddLoadCaseCoefficient(loopLoadCaseDefinition);
            }
        }

        public LoadCombinationDefinitionModel(string label, LoadCombinationLevel loadCombinationLevel, IEnumerable<LoadCaseCoefficientModel> loadCaseCoefficients)
        {
            this.label = label;
            if (loadCaseCoefficients == null)
            {
                throw new ArgumentNullException("loadCaseCoefficients");
            }
            this.loadCombinationLevel = loadCombinationLevel;
            // ToList gives this combination its own list, but the coefficient objects in it are
            // the caller's.
            this.loadCaseCoefficients = loadCaseCoefficients.ToList();
        }

        internal LoadCombinationDefinitionModel(LoadCombinationDefinition loadCombinationDefinition, [NotNull] IEnumerable<LoadCaseDefinitionModel> existingLoadCaseDefinitions)
        {
            if (loadCombinationDefinition == null)
            {
                throw new ArgumentNullException("loadCombinationDefinition");
            }

            if (existingLoadCaseDefinitions == null)
            {
                throw new ArgumentNullException("existingLoadCaseDefinitions");
            }

            label = loadCombinationDefinition.Label;
            // Only Service and Ultimate are copied across; any other stored level leaves the field
            // at its default value.
            if (loadCombinationDefinition.LoadCombinationLevel == LoadCombinationLevel.Service)
            {
                loadCombinationLevel = LoadCombinationLevel.Service;
            }
            if (loadCombinationDefinition.LoadCombinationLevel == LoadCombinationLevel.Ultimate)
            {
                loadCombinationLevel = LoadCombinationLevel.Ultimate;
            }
            loadCaseCoefficients = new List<LoadCaseCoefficientModel>();
            // Avoids enumerating the caller's sequence again for every stored coefficient.
            var loadCaseDefinitionModels = existingLoadCaseDefinitions as IList<LoadCaseDefinitionModel> ?? existingLoadCaseDefinitions.ToList();
            foreach (LoadCaseCoefficient loopCoefficientSm in loadCombinationDefinition.LoadCaseCoefficients)
            {
                LoadCaseCoefficient loopCoefficientSmLocal = loopCoefficientSm;
                // Stored coefficients are matched on the Case value rather than by reference; a
                // stored coefficient with no matching definition is silently dropped.
                var loopCaseDef = loadCaseDefinitionModels.FirstOrDefault(item => item.Case == loopCoefficientSmLocal.LoadCase);
                if (loopCaseDef != null)
                {
                    this.loadCaseCoefficients.Add(new LoadCaseCoefficientModel(loopCaseDef, loopCoefficientSm.Coefficient));
                }
            }
        }
        #endregion // Constructors

        #region IDefinition Members
        public string Label
        {
            get { return this.label; }
            // Changes go through SetProperty, unlike the coefficient list operations below, which
            // make no SetProperty call.
            set { this.SetProperty(ref this.label, value, nameof(this.Label)); }
        }
        #endregion

        public LoadCombinationLevel LoadCombinationLevel
        {
            get { return loadCombinationLevel; }
            set { SetProperty(ref loadCombinationLevel, value, nameof(LoadCombinationLevel)); }
        }

        #region LoadCaseCoefficient Members

        /// <summary>
        /// Returns the live internal list, so edits made through it skip the one-per-definition
        /// check in AddLoadCaseCoefficient.
        /// </summary>
        public IList<LoadCaseCoefficientModel> LoadCaseCoefficients
        {
            get { return loadCaseCoefficients; }
        }

        public void AddLoadCaseCoefficient(LoadCaseDefinitionModel loadCaseDefinition)
        {
            if (loadCaseDefinition == null)
            {
                throw new ArgumentNullException("loadCaseDefinition");
            }

            // A coefficient is added only when none already refers to this exact definition
            // object; a second call with the same definition does nothing.
            LoadCaseCoefficientModel existingLoadCaseCoefficient = loadCaseCoefficients.FirstOrDefault(item => ReferenceEquals(item.LoadCase, loadCaseDefinition));
            if (existingLoadCaseCoefficient == null)
            {
                var loadCaseCoefficient = new LoadCaseCoefficientModel(loadCaseDefinition);
                loadCaseCoefficients.Add(loadCaseCoefficient);
            }
        }

        public void RemoveLoadCaseCoefficient(LoadCaseDefinitionModel loadCaseDefinition)
        {
            if (loadCaseDefinition == null)
            {
                throw new ArgumentNullException("loadCaseDefinition");
            }

            // A definition that is not in the list is ignored rather than reported.
            LoadCaseCoefficientModel existingLoadCaseCoefficient = this.loadCaseCoefficients.FirstOrDefault(item => ReferenceEquals(item.LoadCase, loadCaseDefinition));
            if (existingLoadCaseCoefficient != null)
            {
                loadCaseCoefficients.Remove(existingLoadCaseCoefficient);
            }
        }

        public void MoveLoadCaseCoefficient(LoadCaseDefinitionModel loadCaseDefinition, int index)
        {
            if (loadCaseDefinition == null)
            {
                throw new ArgumentNullException("loadCaseDefinition");
            }

            LoadCaseCoefficientModel existingLoadCaseCoefficient = loadCaseCoefficients.FirstOrDefault(item => ReferenceEquals(item.LoadCase, loadCaseDefinition));
            if (existingLoadCaseCoefficient == null)
            {
                return;
            }
            // Moving to the current index returns early and leaves the list untouched.
            int currentIndex = loadCaseCoefficients.IndexOf(existingLoadCaseCoefficient);
            if (index == currentIndex)
            {
                return;
            }
            loadCaseCoefficients.Remove(existingLoadCaseCoefficient);
            // The index is applied after removal; for example, with [A,B,C], moving A to 2 gives
            // [B,C] and then Insert(2) gives [B,C,A], and moving A to 5 appends it for the same
            // result.
            if (index > loadCaseCoefficients.Count)
            {
                loadCaseCoefficients.Add(existingLoadCaseCoefficient);
            }
            else
            {
                loadCaseCoefficients.Insert(index, existingLoadCaseCoefficient);
            }
        }

        public void ClearLoadCaseCoefficients()
        {
            this.loadCaseCoefficients.Clear();
        }

        #endregion

        /// <summary>
        /// The new combination gets its own list and its own coefficient objects, so that a value
        /// set on the copy (the grid's cell validation) does not reach this one.
        /// </summary>
        public override object ModelCopy()
        {
            return new LoadCombinationDefinitionModel(this.Label, this.LoadCombinationLevel, this.LoadCaseCoefficients.Select(item => new LoadCaseCoefficientModel(item.LoadCase, item.Coefficient)));
        }
    }
}
