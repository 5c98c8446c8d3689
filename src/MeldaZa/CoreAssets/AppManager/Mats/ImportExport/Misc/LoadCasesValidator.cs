using System.Collections.Generic;
using System.Linq;
using FluentValidation;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.Localizer;

namespace MeldaZa.CoreAssets.AppManager.Mats.ImportExport.Misc
{
    /// <summary>
    /// Validation logic for <see cref="LoadCaseDefinition"/>
    /// </summary>
    internal sealed class LoadCasesValidator : AbstractValidator<IEnumerable<LoadCaseDefinition>>
    {
        #region Fields

        /// <summary>
        /// The alphabet doubles as the upper bound on case count, so 26 letters allow at most 26
        /// cases.
        /// </summary>
        private const string LoadCaseLetters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// Deferred query: each enumeration re-splits the string, which keeps Count() and
        /// Contains() consistent with the constant.
        /// </summary>
        private static readonly IEnumerable<string> validLoadCaseLetters =
            LoadCaseLetters.ToCharArray().Select(x => x.ToString());

        #endregion

        #region Properties

        /// <summary>
        /// Getter for <see cref="ValidLoadCaseLetters"/>
        /// </summary>
        private static IEnumerable<string> ValidLoadCaseLetters => validLoadCaseLetters;

        /// <summary>
        /// Getter for <see cref="MaximumNumberOfLoadCases"/>
        /// </summary>
        private static int MaximumNumberOfLoadCases => ValidLoadCaseLetters.Count();

        #endregion

        #region Constructors

        public LoadCasesValidator()
        {
            // Counts the whole collection once; per-item letter checks still run even if the count
            // fails.
            RuleFor(loadCases => loadCases).Must(LoadCasesDoNotExceedMaximumAllowedNumber)
                .WithMessage(Strings.StringMaximumNumberOfLoadCasesExceeded);
            
            RuleForEach(loadCases => loadCases).Must(CaseNameIsDefinedWithin)
                .WithMessage(Strings.StringInvalidLoadCaseLetter);

            RuleFor(loadCases => loadCases).Must(LabelIsUnique)
                .WithMessage(Strings.StringLabelIsNotUnique);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Determines whether the given letter is one of the valid load case letters
        /// </summary>
        /// <param name="letter"></param>
        /// <returns></returns>
        public static bool IsValidLoadCaseLetter(string letter)
        {
            // Comparison is ordinal and case-sensitive, so "a" or "AB" is rejected, as is null.
            return ValidLoadCaseLetters.Contains(letter);
        }

        /// <summary>
        /// Determines whether defined load cases do not exceed the maximum allowed number
        /// </summary>
        /// <param name="loadCases"></param>
        /// <returns></returns>
        private bool LoadCasesDoNotExceedMaximumAllowedNumber(IEnumerable<LoadCaseDefinition> loadCases)
        {
            int definedNumberOfLoadCases = loadCases.Count();

            return definedNumberOfLoadCases <= MaximumNumberOfLoadCases;
        }

        /// <summary>
        /// Determines whether load case name is defined within predefined values
        /// </summary>
        /// <param name="loadCase"></param>
        /// <returns></returns>
        private bool CaseNameIsDefinedWithin(LoadCaseDefinition loadCase)
        {
            return IsValidLoadCaseLetter(loadCase.Case);
        }

        /// <summary>
        /// Determines whether label has not been repeated for multiple load case entities
        /// </summary>
        /// <param name="loadCases"></param>
        /// <returns></returns>
        private bool LabelIsUnique(IEnumerable<LoadCaseDefinition> loadCases)
        {
            // Pairwise scan is quadratic in the number of cases, bounded in practice by the
            // 26-case limit.
            foreach (var loadCase in loadCases)
            {
                // Cases without a label are exempt, so several unlabeled cases pass.
                if (string.IsNullOrEmpty(loadCase.Label))
                {
                   continue;
                }

                // ReferenceEquals skips the item itself; two distinct objects with equal labels
                // fail, and comparison is case-sensitive.
                if (loadCases.Any(b => !ReferenceEquals(b, loadCase) && string.Equals(b.Label, loadCase.Label)))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion
    }
}
