/*
 * Shared label-length check and its localized message for this product's validators; a null or
 * empty label always passes, and the default limit is 30 characters.
 */
namespace MeldaZa.Products.Mats.Model.Validation.Core
{
  using CoreAssets.Infrastructure.Extensions;
  using CoreAssets.Localizer;

  public abstract class MatsFluentValidator<T> : FluentValidator<T>
  {
    protected bool LabelMustHaveCorrectLength(string value, int maxLength = 30)
    {
      if (string.IsNullOrEmpty(value))
      {
        return true;
      }

      return value.Length <= maxLength;
    }

    protected string LabelLengthValidationMessage(int maxLength = 30)
    {
      return Strings.StringTheValueShallNotBeLongerThan0Characters.FormatText(maxLength);
    }
  }
}
