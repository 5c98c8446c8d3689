namespace MeldaZa.CoreAssets.Infrastructure
{
    using System.Reflection;

    /// <summary>
    /// Defines a way to invoke a getter/setter for a given property of a known type.
    /// </summary>
    /// <typeparam name="T"> The type of the property we want to invoke using this class. </typeparam>
    /// <seealso cref="System.Reflection"/>
    public sealed class PropertyInvoker<T>
    {
        #region Fields

        private readonly PropertyInfo propertyInfo;
        /// <summary>
        /// For a static property, reflection ignores owner, and it may be null.
        /// </summary>
        private readonly object owner;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructs an instance of this class for a given property of a specific (known) type.
        /// </summary>
        /// <param name="propertyInfo"> The reflection metadata for the property we want to invoke. </param>
        /// <param name="owner"> The object that will assume the responsibility to set/get this property. </param>
        public PropertyInvoker(PropertyInfo propertyInfo, object owner)
        {
            this.owner = owner;
            this.propertyInfo = propertyInfo;
        }

        #endregion Constructors

        #region Properties

        /// <summary> Gets/sets the value of the underlying property. </summary>
        public T Property
        {
            get
            {
                // The cast throws InvalidCastException when the value is not a T. A null value
                // cast to a non-nullable value type T throws NullReferenceException.
                return (T)propertyInfo.GetValue(owner, null);
            }

            set
            {
                propertyInfo.SetValue(owner, value, null);
            }
        }
        #endregion Properties
    }
}
