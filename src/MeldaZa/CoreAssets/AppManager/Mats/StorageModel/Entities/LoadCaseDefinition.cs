/*
 * Describes a load case by its case name, label, type and a self-weight flag. It can be built from
 * values, a copy or the SPL physical-model type, and composes a display string from the name and
 * label.
 */
using System;
using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using Base;

namespace MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities
{
    public sealed class LoadCaseDefinition : ILabeledDefinition
    {
        /// <summary>
        /// Label becomes empty while Case stays null, which DisplayValue treats as blank and turns
        /// into an empty string.
        /// </summary>
        internal LoadCaseDefinition()
        {
            Label = string.Empty;
        }

        internal LoadCaseDefinition(DataProviders.SPL.Version_1_0_0.PhysicalModel.LoadCaseDefinition loadCaseDefinition)
        {
            if (loadCaseDefinition == null)
            {
                throw new ArgumentNullException(nameof(loadCaseDefinition));
            }

            Case = loadCaseDefinition.Case;
            Label = loadCaseDefinition.Label;
            IsSelfWeightIncluded = loadCaseDefinition.IsSelfWeightIncluded;
            // The cast keeps the underlying number, so each source value becomes the LoadCaseType
            // member with the same number.
            LoadCaseType = (LoadCaseType)loadCaseDefinition.LoadCaseType;
        }

        public LoadCaseDefinition(string loadCase, string label, bool isSelfWeightIncluded, LoadCaseType loadCaseType)
        {
            Case = loadCase;
            Label = label;
            IsSelfWeightIncluded = isSelfWeightIncluded;
            LoadCaseType = loadCaseType;
        }

        public LoadCaseDefinition(LoadCaseDefinition other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            Case = other.Case;
            Label = other.Label;
            IsSelfWeightIncluded = other.IsSelfWeightIncluded;
            LoadCaseType = other.LoadCaseType;
        }

        public string Case { get; set; }

        public string Label { get; set; }

        public LoadCaseType LoadCaseType { get; set; }

        public bool IsSelfWeightIncluded { get; set; }

        public string DisplayValue
        {
            get
            {
                // Both blank gives an empty string, and a blank label gives Case alone: Case "LC1"
                // with Label " " returns "LC1". Otherwise Case goes through SpacedHyphen and Label
                // is appended.
                if (string.IsNullOrWhiteSpace(Case) && string.IsNullOrWhiteSpace(Label))
                {
                    return string.Empty;
                }

                if (string.IsNullOrWhiteSpace(Label))
                {
                    return Case;
                }

                return Case.SpacedHyphen() + Label;
            }
        }
    }
}
