namespace MeldaZa.CoreAssets.Infrastructure
{
    using System;
    using System.Reflection;

    /// <summary>
    /// This class provides object comparer for generic objects using reflection.
    /// </summary>
    public static class GenericObjectComparer
    {
        /// <summary>
        /// Compare the two given generic objects and returns true if the two objects have same value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="obj1"></param>
        /// <param name="obj2"></param>
        /// <returns></returns>
        public static bool Compare<T>(T obj1, T obj2)
        {
            // Two nulls are equal. One null against a non-null falls through to the final false.
            if (obj2 == null && obj1 == null)
            {
                return true;
            }

            if (obj1 != null && obj2 != null)
            {
                // Only public instance properties of the static type T and its bases are read.
                // Properties found only on a derived runtime type are not compared.
                var propertyInfos = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
                foreach (var propertyInfo in propertyInfos)
                {
                    var objValue1 = propertyInfo.GetValue(obj1, null);
                    var objValue2 = propertyInfo.GetValue(obj2, null);

                    if (objValue1 != null || objValue2 != null)
                    {
                        if (objValue1 == null ||
                            objValue2 == null)
                        {
                            return false;
                        }

                        // Values use their own Equals, so reference-type properties without an
                        // override match only when they are the same instance.
                        if (!objValue1.Equals(objValue2))
                        {
                            return false;
                        }
                    }
                }

                return true;
            }

            return false;
        }
    }
}
