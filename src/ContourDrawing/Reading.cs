/*
 * Holds a short count paired with a float value, each read and written straight through to its
 * backing field.
 */
namespace ContourDrawing
{
    /// <summary>
    /// As a struct it is copied on assignment, so setting a property on a copy leaves the original
    /// unchanged.
    /// </summary>
    internal struct  Reading
    {
        private short countField;
        private float valueField;
        public short count
        {
            get
            {
                return countField;
            }

            set
            {
                countField = value;
            }
        }

        public float value
        {
            get
            {
                return valueField;
            }

            set
            {
                valueField = value;
            }
        }
    }
}
