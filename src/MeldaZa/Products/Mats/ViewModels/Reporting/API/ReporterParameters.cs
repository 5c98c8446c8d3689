/*
 * Carries one reporter option, UpdateOnly, as a settable flag.
 */
namespace MeldaZa.Products.Mats.ViewModels.Reporting.API
{
  public sealed class ReporterParameters
  {
    public bool UpdateOnly { get; set; }
  }
}
