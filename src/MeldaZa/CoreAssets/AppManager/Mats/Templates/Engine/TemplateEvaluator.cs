/*
 * Runs JavaScript templates in a Jint engine and turns the global `model` object they fill into a
 * ModelCollections. Initialize binds a new empty `model`, seeds its arrays and its nullable size
 * properties, and, on first use only, defines shared constants and geometry helpers. Scripts push
 * slabs, shapes, grid lines and nodes into `model`. Execute then reads each array back through
 * typed readers, which throw ScriptException when a required property is missing or has the wrong
 * type. All state lives in the one engine, so Initialize must come before Execute or AddPointLoad.
 */
using Jint;
using Jint.Native;
using Jint.Native.Array;
using Jint.Native.Object;
using ModelSupport;
using Newtonsoft.Json;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel.Entities;
using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;
using MeldaZa.CoreAssets.Geometry.Helpers;
using MeldaZa.CoreAssets.Infrastructure.Data;
using MeldaZa.CoreAssets.Infrastructure.Extensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace MeldaZa.CoreAssets.AppManager.Mats.Templates.Engine
{
	public sealed class TemplateEvaluator
	{
		/// <summary>
		/// Holds the global state shared across calls: the current `model`, the helper functions
		/// and any host values set through SetScriptValue.
		/// </summary>
		private readonly Jint.Engine _engine;

		/// <summary>
		/// Resets every output array to empty, so output from an earlier run never carries into the
		/// next one.
		/// </summary>
		private const string _TEMPLATE_CODE =
			@"
model.slabs = [];
model.shapes = [];
model.gridLines = [];
model.nodes = [];
model.pointLoads = [];
model.{0} = null;
model.{1} = null;
model.{2} = null;
";

		/// <summary>
		/// The placeholders become the property names, e.g. the first line becomes
		/// `model.numberOfCircleSegments = null;`.
		/// </summary>
		private readonly string _templateCode = string.Format(
			_TEMPLATE_CODE,
			PropertyName_NumberOfCircleSegments,
			PropertyName_MaxMeshSizeMetric,
			PropertyName_MaxMeshSizeEnglish);

		/// <summary>
		/// Constants visible to scripts; add_grid compares its type argument against HORIZONTAL and
		/// VERTICAL.
		/// </summary>
		private const string _SHARED_FUNCTIONS =
			@"
const CODE_ACI31802 = 0;
const CODE_ACI31805 = 1;
const CODE_ACI31808 = 2;
const CODE_ACI31811 = 3;
const CODE_ACI31814 = 4;
const CODE_CSAA23394 = 5;
const CODE_CSAA23304 = 6;
const CODE_CSAA23314 = 7;

const HORIZONTAL = 1;
const VERTICAL = 2;

const UNIT_SYSTEM_US = 0;
const UNIT_SYSTEM_METRIC = 1;
";

		/// <summary>
		/// Builds a closed octagon inscribed in a square of side `length`. For length 10 the side
		/// is 10/(√2+1) ≈ 4.142, so the vertices sit at ±5 and ±2.071 from the centre. The ninth
		/// point repeats the first.
		/// </summary>
		private const string _FUNCTION_regular_octagon_in_square =
			@"
function regular_octagon_in_square(centerX, centerY, length){
	
	var points = [];
	
	var cx = centerX;
	var cy = centerY;
	var sideLength =  length / (Math.sqrt(2) + 1);  
	var half = length / 2;
	var halfSide = sideLength / 2;
	
	points.push({ x: cx - half, y: cy + halfSide });
	points.push({ x: cx - halfSide, y: cy + half });
	points.push({ x: cx + halfSide, y: cy + half });
	points.push({ x: cx + half, y: cy + halfSide });
	points.push({ x: cx + half, y: cy - halfSide });
	points.push({ x: cx + halfSide, y: cy - half });
	points.push({ x: cx - halfSide, y: cy - half });
	points.push({ x: cx - half, y: cy - halfSide });
	
	points.push(points[0]);

    return points;
}";
		/// <summary>
		/// Builds a closed rectangle centred on the origin. For width 4 and height 2 it gives
		/// (-2,-1), (-2,1), (2,1), (2,-1), then (-2,-1) again.
		/// </summary>
		private const string _FUNCTION_rectangle =
			@"
function rectangle(width, height)
{
    var points = [];

    var w2 = width / 2;
    var h2 = height / 2;

    points.push({ x: -w2, y: -h2 });
    points.push({ x: -w2, y: h2 });
    points.push({ x: w2, y: h2 });
    points.push({ x: w2, y: -h2 });

    points.push(points[0]);

    return points;
}";

		/// <summary>
		/// Builds a closed six-point outline. It keeps width w1 from x = -l/2 for a length l1, then
		/// narrows linearly to width w2 at x = l/2.
		/// </summary>
		private const string _FUNCTION_cut_triangle =
			@"
function cut_triangle(w1, w2, l, l1)
{
    var points = [];

    var lHalf = l / 2;
    var wHalf = w1 / 2;
    var w2Half = w2 / 2;

    points.push({ x: -lHalf, y: wHalf });
    points.push({ x: -lHalf + l1, y: wHalf });
    points.push({ x: lHalf, y: w2Half });
    points.push({ x: lHalf, y: -w2Half });
    points.push({ x: -lHalf + l1, y: -wHalf });
    points.push({ x: -lHalf, y: -wHalf });

    points.push(points[0]);

    return points;
}
";
		/// <summary>
		/// Places `count` nodes evenly on a circle, working from index count-1 down to 0. For count
		/// 4 and radius 1 at the origin, the order is about (0,-1), (-1,0), (0,1), (1,0). pile,
		/// column and loads are attached only when given, in the fields ReadNode reads back.
		/// </summary>
		private const string _FUNCTION_NODES_CIRCLE =
			@"
function nodes_circle(centerX, centerY, radius, count, pile, column, loads)
{
    var nodes = [];

    var angle = 2.0 * Math.PI / count;

    for  (var index = count - 1; index >= 0; index--)
    {
        var coordinateX = centerX + radius * Math.cos(index * angle);
        var coordinateY = centerY + radius * Math.sin(index * angle);
        var node = { x: coordinateX, y: coordinateY, loads: [] };

        if (pile != undefined)
        {
            node.pile = pile;
        }

        if (column != undefined)
        {
            node.column = column;
        }

        if (loads != undefined)
        {
            node.loads = loads;
        }

        nodes.push(node);
    }

    return nodes;
}";

		/// <summary>
		/// Labels horizontal lines with letters starting at A and vertical lines with numbers
		/// starting at 1, in the order of `locations`. Any other type adds nothing.
		/// </summary>
		private const string _FUNCTION_GRID =
				@"
function add_grid(type, locations)
{
	if (type === HORIZONTAL)
	{
		var charCode = 65; // A
		for (var index = 0; index < locations.length; index++) 
		{		
			model.gridLines.push({ label: String.fromCharCode(charCode), horizontal: true, location: locations[index]});
			
			charCode++;
		}
	} 
	else if (type === VERTICAL)
	{
		var counter = 1;
		for (var index = 0; index < locations.length; index++) 
		{				
			model.gridLines.push({ label: counter.toString(), horizontal: false, location: locations[index]});
			
			counter++;
		}
	}
}";
		/// <summary>
		/// Prevents the helpers from being defined twice. Running the global `const` declarations
		/// again in the same engine would raise a redeclaration error.
		/// </summary>
		private bool _functionsRegistered;

		private const string PropertyName_NumberOfCircleSegments = "numberOfCircleSegments";

		private const string PropertyName_MaxMeshSizeMetric = "maxMeshSizeMetric";

		private const string PropertyName_MaxMeshSizeEnglish = "maxMeshSizeEnglish";

		private const string VariableName_Model = "model";

		public TemplateEvaluator()
		{
			// Non-strict mode, so scripts may, for example, assign to undeclared names and create
			// globals.
			_engine = new Jint.Engine(a => a.Strict(false));
		}
		/// <summary>
		/// Appends a load to model.pointLoads, so `model` must already exist. Numbers use the
		/// invariant culture with five decimals, giving `.` as the separator in any locale; 1.5
		/// becomes 1.50000.
		/// </summary>
		public void AddPointLoad(PointLoadSpecs specs)
		{
			string mx = specs.Mx.ToString("F5", CultureInfo.InvariantCulture);
			string my = specs.My.ToString("F5", CultureInfo.InvariantCulture);
			string pz = specs.Pz.ToString("F5", CultureInfo.InvariantCulture);
			// Produces an escaped single-quoted JavaScript literal; a null case becomes ''.
			string loadCase = JsonConvert.ToString(specs.Case ?? string.Empty, '\'');

			this._engine.Execute("model.pointLoads.push({ case: " + loadCase + ", mx: " + mx + ", my: " + my + ", pz: " + pz + " });");
		}

		/// <summary>
		/// Defines a global that outlives Initialize, because Initialize rebinds only `model`.
		/// </summary>
		public void SetScriptValue(string name, object value)
		{
			this._engine.SetValue(name, value);
		}
		/// <summary>
		/// An empty condition passes. Otherwise Initialize runs first, which replaces the current
		/// `model`. Only a JavaScript boolean true counts as passing; truthy numbers or strings do
		/// not.
		/// </summary>
		public bool Check(CodeItem condition)
		{
			if (string.IsNullOrWhiteSpace(condition?.Code))
			{
				return true;
			}

			Initialize();

			JsValue result = this._engine.Evaluate(condition.Code);

			return result is JsBoolean res && res.AsBoolean();
		}

		/// <summary>
		/// Each call replaces `model` with a fresh object, discarding earlier output. The helper
		/// functions are defined only on the first call.
		/// </summary>
		public void Initialize()
		{
			ObjectInstance modelInstance = new JsObject(this._engine);

			this._engine.SetValue(VariableName_Model, modelInstance);

			Execute(this._templateCode);

			this.RegisterFunctions();
		}
		/// <summary>
		/// Returns everything in `model` since the last Initialize. Running two scripts without an
		/// Initialize between them returns the first script's entries again.
		/// </summary>
		public ModelCollections Execute(CodeItem code)
		{
			this._engine.Execute(code.Code);

			return this.CollectOutput();
		}

		private void Execute(string code)
		{
			this._engine.Execute(code);
		}

		/// <summary>
		/// Each reader fetches `model` again. A ScriptException from any reader aborts the whole
		/// collection.
		/// </summary>
		private ModelCollections CollectOutput()
		{
			var results = new ModelCollections();

			this.GetGridLines(results);

			this.GetShapes(results);

			this.GetSlabs(results);

			this.GetNodes(results);

			this.GetModelProperties(results);

			return results;
		}

		/// <summary>
		/// Only properties the script set to a non-null value override the defaults. The segment
		/// count is truncated, so 12.7 becomes 12.
		/// </summary>
		private void GetModelProperties(ModelCollections results)
		{
			JsValue modelValue = this._engine.GetValue(VariableName_Model);

			if (modelValue == null || IsNullOrUndefined(modelValue))
			{
				return;
			}

			JsValue valueOfNumberOfCircleSegments = modelValue.AsObject().Get(PropertyName_NumberOfCircleSegments);

			if (!IsNullOrUndefined(valueOfNumberOfCircleSegments))
			{
				results.Properties.NumberOfCircleSegments = (int)valueOfNumberOfCircleSegments.AsNumber();
			}

			JsValue valueOfMaxMeshSizeMetric = modelValue.AsObject().Get(PropertyName_MaxMeshSizeMetric);

			if (!IsNullOrUndefined(valueOfMaxMeshSizeMetric))
			{
				results.Properties.MaxMeshSizeMetric = valueOfMaxMeshSizeMetric.AsNumber();
			}

			// Reuses the variable for the English mesh size.
			valueOfMaxMeshSizeMetric = modelValue.AsObject().Get(PropertyName_MaxMeshSizeEnglish);

			if (!IsNullOrUndefined(valueOfMaxMeshSizeMetric))
			{
				results.Properties.MaxMeshSizeEnglish = valueOfMaxMeshSizeMetric.AsNumber();
			}
		}

		/// <summary>
		/// Unlike the other collectors, this one does not filter out null results, so non-object
		/// entries add null nodes.
		/// </summary>
		private void GetNodes(ModelCollections results)
		{
			JsValue modelValue = this._engine.GetValue(VariableName_Model);

			if (IsNullOrUndefined(modelValue))
			{
				return;
			}

			results.Nodes.AddRange(this.EnumerateArray(modelValue, this.ReadNode, "nodes"));
		}

		/// <summary>
		/// A plain string such as "LL" names only the load case and is marked as not fully
		/// specified. An object must carry case, pz, mx and my. Any other non-null value fails in
		/// GetPropertyValue.
		/// </summary>
		private PointLoadAssignmentMetadata ReadPointLoad(JsValue value)
		{
			if (IsNullOrUndefined(value))
			{
				return null;
			}

			if (value.IsString())
			{
				return
					new PointLoadAssignmentMetadata
					{
						LoadCase = value.AsString(),
						IsFullySpecified = false
					};
			}

			return new PointLoadAssignmentMetadata
			{
				IsFullySpecified = true,
				LoadCase = this.GetStringProperty(value, "case"),
				Pz = this.GetDoubleProperty(value, "pz"),
				Mx = this.GetDoubleProperty(value, "mx"),
				My = this.GetDoubleProperty(value, "my"),
			};
		}

		/// <summary>
		/// x and y are required; column and pile are optional and default to null. A missing loads
		/// array leaves ConcentratedLoads empty.
		/// </summary>
		private LocatedNode ReadNode(JsValue value)
		{
			if (IsNullOrUndefined(value))
			{
				return null;
			}

			if (!value.IsObject())
			{
				return null;
			}

			var result =
				new LocatedNode(new Point(this.GetDoubleProperty(value, "x"), this.GetDoubleProperty(value, "y")), NodeType.Free)
				{
					ColumnLabel = this.GetStringProperty(value, "column", required: false),
					PileLabel = this.GetStringProperty(value, "pile", required: false),
				};

			result.ConcentratedLoads.AddRange(this.EnumerateArray(value, this.ReadPointLoad, "loads").Where(p => p != null));

			return result;
		}

		private void GetSlabs(ModelCollections results)
		{
			JsValue modelValue = this._engine.GetValue(VariableName_Model);

			if (IsNullOrUndefined(modelValue))
			{
				return;
			}

			results.Slabs.AddRange(this.EnumerateArray(modelValue, this.ReadSlab, "slabs").Where(s => s != null));
		}

		/// <summary>
		/// label and thickness are required; soil defaults to null and offset to 0.
		/// </summary>
		private SlabDefinition ReadSlab(JsValue value)
		{
			if (IsNullOrUndefined(value))
			{
				return null;
			}

			if (!value.IsObject())
			{
				return null;
			}

			return
				new SlabDefinition
				{
					Label = this.GetStringProperty(value, "label"),
					Soil = this.GetStringProperty(value, "soil", required: false),
					Thickness = this.GetDoubleProperty(value, "thickness"),
					Offset = this.GetDoubleProperty(value, "offset", required: false),
				};
		}

		private void GetShapes(ModelCollections results)
		{
			JsValue modelValue = this._engine.GetValue(VariableName_Model);

			if (IsNullOrUndefined(modelValue))
			{
				return;
			}

			results.Shapes.AddRange(this.EnumerateArray(modelValue, ReadShape, "shapes").Where(s => s != null));
		}

		/// <summary>
		/// Non-object entries yield the default Point, which is kept because vertex lists are not
		/// filtered.
		/// </summary>
		private Point ReadPolygonVertex(JsValue value)
		{
			if (IsNullOrUndefined(value))
			{
				return default;
			}

			if (!value.IsObject())
			{
				return default;
			}

			return new Point(this.GetDoubleProperty(value, "x"), this.GetDoubleProperty(value, "y"));
		}
		
		/// <summary>
		/// Only string entries become surface loads; anything else is dropped by the caller's null
		/// filter.
		/// </summary>
		private SurfaceLoadAssignment ReadSlabLoadAssignment(JsValue value)
		{
			if (IsNullOrUndefined(value))
			{
				return null;
			}

			if (!value.IsString())
			{
				return null;
			}

			return new SurfaceLoadAssignment { LoadCase = value.AsString() };
		}

		/// <summary>
		/// The geometry name is matched to PolygonType ignoring case. An unknown name makes
		/// Enum.Parse throw ArgumentException rather than ScriptException. A missing order is read
		/// as 0, and a fractional order is truncated.
		/// </summary>
		private Shape ReadShape(JsValue value)
		{
			if (IsNullOrUndefined(value))
			{
				return null;
			}

			if (!value.IsObject())
			{
				return null;
			}

			var shape =
				new Shape
				{
					SlabLabel = this.GetStringProperty(value, "slab", required: false),
					PolygonType = (PolygonType)Enum.Parse(typeof(PolygonType), this.GetStringProperty(value, "geometry"), ignoreCase: true),
					SlabOrder = (int)this.GetDoubleProperty(value, "order", required: false),
				};

			shape.SurfaceLoads.AddRange(
				this.EnumerateArray(
					value,
					this.ReadSlabLoadAssignment,
					"loads").Where(s => s != null));
			
			var geometry =
				new PolygonGeometry
				{
					PolygonType = shape.PolygonType,
					IsOpening = false
				};

			// Non-circle shapes take their listed points as they are. Circles need radius, centerX
			// and centerY and are approximated by a closed regular polygon with a fixed 40
			// segments.
			if (shape.PolygonType != PolygonType.Circle)
			{
				geometry.Points.AddRange(this.EnumerateArray(value, this.ReadPolygonVertex, "points"));
			}
			else
			{
				shape.CircleRadius = this.GetDoubleProperty(value, "radius");
				shape.CircleCenter =
					new Point(
						this.GetDoubleProperty(value, "centerX"),
						this.GetDoubleProperty(value, "centerY"));

				geometry.Points.AddRange(
						GeometryHelper.ConstructRegularPolygon2D(
							center: shape.CircleCenter.Value,
							r: shape.CircleRadius.Value,
							numberOfSegmentsPerSide: 40,
							angle: 0,
							isClosed: true));
			}

			shape.Polygons.Add(geometry);

			return shape;
		}

		/// <summary>
		/// location, label and horizontal are all required; spacing is always 0.
		/// </summary>
		private GridLine ReadGridLine(JsValue value)
		{
			if (IsNullOrUndefined(value))
			{
				return null;
			}

			if (!value.IsObject())
			{
				return null;
			}

			return
				new GridLine(
					location: this.GetDoubleProperty(value, "location"),
					spacing: 0,
					label: this.GetStringProperty(value, "label"),
					isHorizontal: this.GetBooleanProperty(value, "horizontal"));
		}

		/// <summary>
		/// A missing or non-boolean value throws when required and returns false otherwise.
		/// </summary>
		private bool GetBooleanProperty(JsValue value, string propertyName, bool required = true)
		{
			value = this.GetPropertyValue(value, propertyName, required);

			if (!IsNullOrUndefined(value) && value.IsBoolean())
			{
				return value.AsBoolean();
			}

			if (required)
			{
				throw new ScriptException($"Invalid boolean value for property '{propertyName}'");
			}

			return false;
		}

		/// <summary>
		/// This throws only when the container is not an object. A missing property on an object
		/// comes back as undefined, and the typed getters decide what to do with it.
		/// </summary>
		private JsValue GetPropertyValue(JsValue value, string propertyName, bool required = true)
		{
			if (!IsNullOrUndefined(value) && value.IsObject())
			{
				JsValue r = value.AsObject().Get(propertyName);

				return r;
			}

			if (required)
			{
				throw new ScriptException($"Property '{propertyName}' not found".Dot());
			}

			return JsValue.Null;
		}

		/// <summary>
		/// No type coercion happens here: the string "5" is rejected, throwing if required and
		/// giving 0 otherwise.
		/// </summary>
		private double GetDoubleProperty(JsValue value, string propertyName, bool required = true)
		{
			value = this.GetPropertyValue(value, propertyName, required);

			if (!IsNullOrUndefined(value) && value.IsNumber())
			{
				return value.AsNumber();
			}

			if (required)
			{
				throw new ScriptException($"Invalid number value for property '{propertyName}'");
			}

			return 0;
		}

		private string GetStringProperty(JsValue value, string propertyName, bool required = true)
		{
			value = this.GetPropertyValue(value, propertyName, required);

			if (!IsNullOrUndefined(value) && value.IsString())
			{
				return value.AsString();
			}

			if (required)
			{
				throw new ScriptException($"Invalid string value for property '{propertyName}'");
			}

			return null;
		}

		/// <summary>
		/// Follows the property path, e.g. "slabs" from `model` to model.slabs, then maps each
		/// array element through `read`. A missing or non-array target gives an empty list. Null or
		/// undefined elements are still passed to `read`, so callers must filter.
		/// </summary>
		private IList<T> EnumerateArray<T>(JsValue source, Func<JsValue, T> read, params string[] p)
		{
			foreach (string r in p)
			{
				if (!IsNullOrUndefined(source) && source.IsObject())
				{
					source = source.AsObject().Get(r);
				}
			}

			var result = new List<T>();

			if (!IsNullOrUndefined(source) && source.IsArray())
			{
				ArrayInstance instanceArray = source.AsArray();

				foreach (JsValue a in instanceArray)
				{
					result.Add(read(a));
				}
			}

			return result;
		}

		private void GetGridLines(ModelCollections results)
		{
			JsValue modelValue = this._engine.GetValue(VariableName_Model);

			if (IsNullOrUndefined(modelValue))
			{
				return;
			}

			results.GridLines.AddRange(this.EnumerateArray(modelValue, this.ReadGridLine, "gridLines").Where(s => s != null));
		}

		/// <summary>
		/// Treats a CLR null the same as JavaScript null and undefined.
		/// </summary>
		private bool IsNullOrUndefined(JsValue value)
		{
			return value == null || value is JsNull || value is JsUndefined;
		}

		/// <summary>
		/// The flag is set before the script runs, so if the script throws, registration is never
		/// retried.
		/// </summary>
		private void RegisterFunctions()
		{
			if (this._functionsRegistered)
			{
				return;
			}

			this._functionsRegistered = true;

			var builder = new StringBuilder();

			builder.AppendLine(_SHARED_FUNCTIONS);

			builder.AppendLine(_FUNCTION_regular_octagon_in_square);

			builder.AppendLine(_FUNCTION_GRID);

			builder.AppendLine(_FUNCTION_rectangle);

			builder.AppendLine(_FUNCTION_cut_triangle);

			builder.AppendLine(_FUNCTION_NODES_CIRCLE);

			this.Execute(builder.ToString());
		}
	}
}
