/*
 * Mutable, non-serialised flag telling whether the application runs in command-line mode.
 */
namespace MeldaZa.Products.Mats.Core.Application.Misc
{

    public sealed class RuntimeSettings
    {
        public bool IsCommandline { get; set; }
    }

}
