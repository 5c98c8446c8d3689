/*
 * Represents a straight element between a start and an end point whose edits take part in undo and
 * redo through MementoUndoableObject. The StartPoint and EndPoint setters wrap each change in
 * undoable changing and changed notifications and rebuild Segment, so Segment matches both points
 * after every setter call. The constructor that takes points and CopyAssignmentsFrom write the
 * fields directly, so they raise no undoable notifications. Assignments is created from the
 * factory only when one is given.
 */
using System.Diagnostics.CodeAnalysis;
using MeldaZa.CoreAssets.Geometry.Data;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.GUI.Framework.Model.Infrastructure;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.API;
using MeldaZa.CoreAssets.GUI.Framework.UndoRedo.Model;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Exceptions;
using MeldaZa.CoreAssets.Infrastructure.Helpers;

namespace MeldaZa.CoreAssets.GUI.Framework.Model.Entities
{
    public sealed class LinearObject : MementoUndoableObject
    {
        #region Private Fields

        private Point endPoint;

        private Point startPoint;

        private readonly IAssignmentsFactory assignmentsFactory;

        #endregion Private Fields

        #region Public Properties

        public ILinearObjectAssignments Assignments { get; private set; }

        public SegmentData Segment { get; private set; }

        public Point StartPoint
        {
            get
            {
                return startPoint;
            }
            set
            {
                // Setting the current value does nothing: no notifications are raised, so an
                // unchanged point produces no undoable change.
                if (startPoint != value)
                {
                    var oldPoint = startPoint;
                    RaiseUndoablePropertyChanging(oldPoint, value);
                    startPoint = value;
                    // Segment is rebuilt before the changed notification, so handlers of that
                    // notification already see a segment matching the new point.
                    Segment = new SegmentData(startPoint, endPoint);
                    RaiseUndoablePropertyChanged(oldPoint, value);
                }
            }
        }

        public Point EndPoint
        {
            get
            {
                return endPoint;
            }
            set
            {
                if (endPoint != value)
                {
                    var oldPoint = endPoint;
                    RaiseUndoablePropertyChanging(oldPoint, value);
                    endPoint = value;
                    Segment = new SegmentData(startPoint, endPoint);
                    RaiseUndoablePropertyChanged(oldPoint, value);
                }
            }
        }

        #endregion Public Properties

        #region Constructors

        public LinearObject(IUndoManager undoManager, IAssignmentsFactory assignmentsFactory)
            : base(undoManager)
        {
            this.assignmentsFactory = assignmentsFactory;

            // Without a factory Assignments stays null; CopyAssignmentsFrom checks for that.
            if (this.assignmentsFactory != null)
            {
                Assignments = this.assignmentsFactory.CreateLinearObjectAssignments(UndoManager, this);
            }
        }

        public LinearObject(IUndoManager undoManager, IAssignmentsFactory assignmentsFactory, Point startPoint, Point endPoint)
            : this(undoManager, assignmentsFactory)
        {
            // Construct sets the fields directly, so a freshly built object reports no undoable
            // point change.
            Construct(startPoint, endPoint);
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// True only when the point matches one of the two endpoints by PointsConverter.AreEqual;
        /// points lying between them on the segment do not count.
        /// </summary>
        public bool ContainsPoint(Point logicalPoint)
        {
            return PointsConverter.AreEqual(logicalPoint, startPoint) || PointsConverter.AreEqual(logicalPoint, endPoint);
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "To be implemented.")]
        public void CopyAssignmentsFrom(LinearObject linearObject)
        {
            ValidationHelper.IsNotNull(linearObject, "linearObject", Component.GUIFramework, "{B859F130-8F57-481D-BC50-43E771F1F251}");

            // Copies the endpoints through the fields rather than the setters, so no undoable
            // notifications are raised for this copy.
            startPoint = linearObject.StartPoint;
            endPoint = linearObject.EndPoint;

            Segment = new SegmentData(startPoint, endPoint);

            // Assignments are copied only when this object was built with a factory.
            if (Assignments != null)
            {
                Assignments.CopyFrom(linearObject.Assignments);
            }
        }

        protected void Construct(Point firstPoint, Point secondPoint)
        {
            startPoint = firstPoint;
            endPoint = secondPoint;
            Segment = new SegmentData(firstPoint, secondPoint);
        }

        #endregion Methods
    }
}
