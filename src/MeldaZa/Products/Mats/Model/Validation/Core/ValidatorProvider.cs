namespace MeldaZa.Products.Mats.Model.Validation.Core
{
  using System;
  using System.Linq;
  using System.Collections.Concurrent;

  using MeldaZa.Products.Mats.Model.Validation.API;

  /// <summary>
  /// Resolves validators through the container named by a type's ValidatorSourceAttribute and
  /// caches one per type; Container must be assigned before the first lookup.
  /// </summary>
  internal static class ValidatorProvider
  {
    internal static SimpleInjector.Container Container { get; set; }


    /// <summary>
    /// The validator cache.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, IValidator> Cache = new ConcurrentDictionary<Type, IValidator>();

    /// <summary>
    /// Provides a validator via a validator source attribute.
    /// </summary>
    /// <param name="type">The type to provide a validator for.</param>
    /// <returns>The validator instance.</returns>
    public static IValidator GetValidator(Type type)
    {
      return ValidatorProvider.Provide(type);
    }

    /// <summary>
    /// Provides a validator via a validator source attribute.
    /// </summary>
    /// <param name="type">The type to provide a validator for.</param>
    /// <returns>The validator instance.</returns>
    public static IValidator Provide(Type type)
    {
      if (type == null) throw new ArgumentNullException(nameof(type));

      IValidator validator;

      // Try to retrieve the validator from the cache.
      if (ValidatorProvider.Cache.TryGetValue(type, out validator) && validator != null)
      {
        return validator;
      }

      System.Collections.Generic.List<ValidatorSourceAttribute> attributes = type.GetCustomAttributes(true)
        .OfType<ValidatorSourceAttribute>()
        .ToList();

      // With zero matching attributes nothing is resolved and the method throws below;
      // AllowMultiple = false keeps the count at most one.
      if (attributes.Count == 1)
      {
        ValidatorSourceAttribute source = attributes.First();
        validator = (IValidator)ValidatorProvider.Container.GetInstance(source.ValidatorType);

        // OwnInstance asks the resolved validator for a separate copy, so this type does not share
        // state with other types using the same validator class.
        if (source.OwnInstance)
        {
          validator = validator.CreateInstance();
        }

        // Concurrent callers may each build a validator for the same type; the last write wins and
        // earlier results are still returned to their callers.
        ValidatorProvider.Cache[type] = validator;
      }

      if (validator == null)
      {
        throw new InvalidOperationException("Validator not found.");
      }

      return validator;
    }
  }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
  internal sealed class ValidatorSourceAttribute : Attribute
  {
    public ValidatorSourceAttribute(Type type, bool ownInstance = false)
    {
      this.ValidatorType = type ?? throw new ArgumentNullException(nameof(type));
      this.OwnInstance = ownInstance;
    }

    public Type ValidatorType { get; }

    public bool OwnInstance { get; }
  }
}
