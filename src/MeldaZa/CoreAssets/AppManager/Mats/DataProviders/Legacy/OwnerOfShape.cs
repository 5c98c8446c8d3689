/*
 * Holds an immutable pairing of a Shape with a count of its owners; the constructor sets both
 * values and they are exposed read-only.
 */
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;

namespace MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy
{
    internal sealed class OwnerOfShape
    {
        #region Properties

        public Shape Shape { get; }
        public int NumberOfOwners { get; }

        #endregion

        #region Constructors


        public OwnerOfShape(Shape shape, int numberOfOwners)
        {
            Shape = shape;
            NumberOfOwners = numberOfOwners;
        }

        #endregion
    }
}
