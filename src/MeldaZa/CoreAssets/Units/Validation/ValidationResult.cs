/*
 * Carries a validity flag and an optional error message. The string constructor treats a null,
 * empty or whitespace-only message as valid. The bool constructor leaves ErrorMessage null, and
 * Success returns one shared valid instance.
 */
using System;

namespace MeldaZa.CoreAssets.Units.Validation
{
    public sealed class ValidationResult
    {
        private static readonly ValidationResult SuccessfulResult = new ValidationResult(true);
        
        public ValidationResult(string errorMessage)
        {
            ErrorMessage = errorMessage;
            IsValid = String.IsNullOrWhiteSpace(errorMessage);
        }
        
        public ValidationResult(bool isValid)
        {
            IsValid = isValid;
        }
        
        public static ValidationResult Success
        {
            get
            {
                return SuccessfulResult;
            }
        }
        
        public bool IsValid { get; private set; }
        
        public string ErrorMessage { get; private set; }
    }
}
