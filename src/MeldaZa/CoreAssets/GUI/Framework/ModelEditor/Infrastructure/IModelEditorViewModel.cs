/*
 * Declares what the model editor's view model offers: visibility flags for shapes, nodes, linear
 * objects and grid lines, methods to draw each kind, and select and deselect methods for each kind
 * in single and batch forms. The element types it takes are the element types of IMainModel's
 * collections.
 */
using System.Collections.Generic;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.GUI.Framework.Model.Entities;
using MeldaZa.CoreAssets.Infrastructure.Data;

namespace MeldaZa.CoreAssets.GUI.Framework.ModelEditor.Infrastructure
{
    /// <summary>
    /// What the model editor shows and has selected.
    /// </summary>
    public interface IModelEditorViewModel
    {
        IModelEditorView View { get; }

        bool AreShapesVisible { get; }

        bool AreNodesVisible { get; }

        bool AreLinearObjectsVisible { get; }

        bool AreGridLinesVisible { get; }

        double AnnotationsRadius { get; }

        void DrawShape(ShapeDataModel shape);

        /// <summary>
        /// Callers that leave out redrawAnnotations get true.
        /// </summary>
        void DrawGrid(IEnumerable<GridLineDefinitionModel> gridLines, bool redrawAnnotations = true);

        void DrawCustomNodes(IEnumerable<NodeModel> nodes);

        void DrawLinearObjects(IEnumerable<LinearObject> linearObjects);

        /// <summary>
        /// The fences are drawn from a start point within the workspace box, and
        /// RemoveOrthogonalFences takes them down.
        /// </summary>
        void DrawOrthogonalFences(Point3D startPoint, BoundingBoxData workspace);

        void RemoveOrthogonalFences();

        /// <summary>
        /// Only shapes can be removed from the view here, either one at a time or as a batch.
        /// </summary>
        void RemoveFromView(ShapeDataModel shape);

        void RemoveFromView(IEnumerable<ShapeDataModel> shapes);

        /// <summary>
        /// The result is nullable, so callers must handle a grid line with no centre point.
        /// </summary>
        Point3D? GetExistingGridLineAnnotationCenterPoint(GridLineDefinitionModel gridLine);

        void SelectShape(ShapeDataModel shape);

        void SelectShapes(IEnumerable<ShapeDataModel> shapes);

        void DeselectShape(ShapeDataModel shape);

        void DeselectShapes(IEnumerable<ShapeDataModel> shapes);

        void SelectNode(NodeModel node);

        void SelectNodes(IEnumerable<NodeModel> nodes);

        void DeselectNode(NodeModel node);

        void DeselectNodes(IEnumerable<NodeModel> nodes);

        void SelectLinearObject(LinearObject linearObject);

        void SelectLinearObjects(IEnumerable<LinearObject> linearObjects);

        void DeselectLinearObject(LinearObject linearObject);

        void DeselectLinearObjects(IEnumerable<LinearObject> linearObjects);

        void SelectGridLine(GridLineDefinitionModel gridLine);

        void SelectGridLines(IEnumerable<GridLineDefinitionModel> gridLines);

        void DeselectGridLine(GridLineDefinitionModel gridLine);

        void DeselectGridLines(IEnumerable<GridLineDefinitionModel> gridLines);
    }
}
