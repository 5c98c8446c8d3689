/*
 * Holds everything one contour drawing pass produces: the scaled value and displacement ranges,
 * legend items, hatch line segments, filled polygons, warnings and messages. It also holds value
 * caches keyed by Point3D and by int. Each pass creates its own instance carrying its parameters,
 * while one static instance with IsValid set to false stands for a selection that could not be
 * drawn. BuildUnionAllSql turns a slice of the polygons into one SQL query text.
 */
using ContourDrawing;
using MeldaZa.CoreAssets.AppManager.Mats.Solver.Results;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Localizer;
using System.Collections.Generic;
using System.Linq;

namespace MeldaZa.CoreAssets.AppManager.Mats.Solver.Contours
{
    public sealed class ContoursDrawingData
    {
        private readonly ContoursDrawingParameters _parameters;
        private float _minValue;
        private float _maxValue;
        private float _displacementMinValue;
        private float _displacementMaxValue;
        private string _legendCaption;
        private string _legendInfo;
        private bool _isValid = true;

        /// <summary>
        /// Built through the private constructor, so Parameters is null and every collection starts
        /// empty. The same instance is handed out every time, so its lists are shared by all
        /// callers that receive it.
        /// </summary>
        private static readonly ContoursDrawingData _invalidResult = new ContoursDrawingData { IsValid = false };

        private readonly List<ContourLegendItem> _legendItems = new List<ContourLegendItem>();
        private readonly List<ColoredSegment> _lines = new List<ColoredSegment>();
        private readonly List<DrawingElement> _elements = new List<DrawingElement>();

        private readonly List<OutputMessage> _warnings = new List<OutputMessage>();
        private readonly List<OutputMessage> _messages = new List<OutputMessage>();

        private readonly Dictionary<Point3D, double> _elementValuesCache = new Dictionary<Point3D, double>();
        private readonly Dictionary<Point3D, double> _elementDisplacementValuesCache = new Dictionary<Point3D, double>();

        private readonly Dictionary<int, CornerValues> _elementNodalValues = new Dictionary<int, CornerValues>();
        private readonly Dictionary<int, CornerValues> _elementDisplacementValues = new Dictionary<int, CornerValues>();

        public ContoursDrawingData(ContoursDrawingParameters parameters)
        {
            _parameters = parameters;
        }

        private ContoursDrawingData() { } // for static cached Invalid property 

        public ContoursDrawingParameters Parameters => _parameters;

        public bool IsValid
        {
            get => _isValid;
            private set => _isValid = value;
        }

        public float MinValue
        {
            get => _minValue;
            set => _minValue = value;
        }

        public float MaxValue
        {
            get => _maxValue;
            set => _maxValue = value;
        }

        public float DisplacementMinValue
        {
            get => _displacementMinValue;
            set => _displacementMinValue = value;
        }

        public float DisplacementMaxValue
        {
            get => _displacementMaxValue;
            set => _displacementMaxValue = value;
        }

        public string LegendCaption
        {
            get => _legendCaption;
            set => _legendCaption = value;
        }

        public string LegendInfo
        {
            get => _legendInfo;
            set => _legendInfo = value;
        }

        public List<ContourLegendItem> LegendItems => _legendItems;

        public List<ColoredSegment> Lines => _lines;

        public List<DrawingElement> Elements => _elements;

        public static ContoursDrawingData Invalid => _invalidResult;

        public List<OutputMessage> Warnings => _warnings;

        public List<OutputMessage> Messages => _messages;

        public Dictionary<Point3D, double> ElementValuesCache => _elementValuesCache;

        public Dictionary<Point3D, double> ElementDisplacementValuesCache => _elementDisplacementValuesCache;

        public Dictionary<int, CornerValues> ElementNodalValues => _elementNodalValues;

        public Dictionary<int, CornerValues> ElementDisplacementValues => _elementDisplacementValues;

        /// <summary>
        /// start and end are both inclusive indexes into Elements. For example, start 2 and end 4
        /// give three SELECT statements joined by a new line and "UNION ALL ". If end is less than
        /// start, Take gets a count of zero or less and the result is an empty string.
        /// </summary>
        public string BuildUnionAllSql(int start, int end)
        {
            return string.Join(System.Environment.NewLine + "UNION ALL ", Elements.Skip(start).Take(end - start + 1).Select(a => a.ToGeometrySql()));
        }
    }
}
