/*
 * Declares hooks that take the result of a union, cut, split or simplify geometry operation, or of
 * simple shape creation, so assignments on the affected shapes can be handled.
 */
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;

namespace MeldaZa.CoreAssets.GUI.Framework.Tools.Infrastructure {
	public interface IPostOperationsAssignmentsHandler {
		void HandleAssignmentsAfterUnion(GeometryOperationResult geometryOperationResult);

		void HandleAssignmentsAfterCut(GeometryOperationResult geometryOperationResult);

		void HandleAssignmentsAfterSplit(GeometryOperationResult geometryOperationResult);

		void HandleAssignmentAfterSimplify(GeometryOperationResult geometryOperationResult);

		void HandleSimpleShapeCreation(GeometryOperationResult geometryOperationResult);
	}
}
