/*
 * Adds to a point load assignment a settable IsFullySpecified flag that starts as false.
 */
#region Using Directives

#endregion

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Engine {
    public sealed class PointLoadAssignmentMetadata : StorageModel.Entities.PointLoadAssignment {
        public bool IsFullySpecified { get; set; }
    }
}
