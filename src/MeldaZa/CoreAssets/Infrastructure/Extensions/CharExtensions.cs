using System;

namespace MeldaZa.CoreAssets.Infrastructure.Extensions
{
    /// <summary>
    /// This class is to extent the function of C# Char type.
    /// </summary>
    public static class CharExtensions
    {
        /// <summary>
        /// Determines if a character is a lower case Greek letter
        /// </summary>
        public static bool IsGreekLowerLetter(this char value)
        {
            if (value >= 945 && value <= 969)
            {
                return true;
            }

            return false;
        }
    }
}
