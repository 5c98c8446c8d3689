/*
 * Exception type with no message or data, built only without arguments.
 */
using System;

namespace App.LoadCombinationExport
{
    internal sealed class GenerationException : Exception
    {
        // ----- Constructors

        public GenerationException()
        {
        }
    }
}
