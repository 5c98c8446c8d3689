using MeldaZa.CoreAssets.AppManager.Mats.Templates.Models;

namespace OctagonalTemplates
{
	internal static partial class OctagonalTemplateFactory
	{
		public static TemplateDefinition CreateOctagonalTemplate()
		{
			// Starts from the CreateOctagonalTemplate2 template and replaces its name, display
			// order and geometry script, so anything else that method sets carries over unchanged.
			var template       = CreateOctagonalTemplate2();

			template.Header.Name.Values.Clear();
			template.Header.Name.Values.Add(new LocalizableString("Octagonal [MOD]"));
			template.Header.DisplayOrder = 1;

			// The second node reads model.pointLoads[0], so at least one point load must exist
			// before this script runs; its case F values are that load plus 1, 2 and 3.
			template.Geometry.Code.Code = "\r\n\tmodel.slabs.push({ thickness : T, label : 'Slab1', soil: 'Soil1' });\r\n\t\r\n\tvar shape = { slab : 'Slab1', loads: ['A', 'B'], geometry: 'polygon' };\t\r\n\tshape.points = regular_octagon_in_square(0,0, L);\t\r\n\tmodel.shapes.push(shape);\r\n\t\r\n\tmodel.nodes.push({ x: 0, y:0, column: 'Col1', loads: ['A', 'B'], pile: 'Pile1'});\r\n\t\r\n\tadd_grid(HORIZONTAL, [-L / 2, L / 2]);\r\n\tadd_grid(VERTICAL, [-L / 2, L / 2]);\r\n\r\n    var pz = model.pointLoads[0].pz + 1;\r\n    var my = model.pointLoads[0].my + 2;\r\n    var mx = model.pointLoads[0].mx + 3;\r\n  \r\n    model.nodes.push({ x: 5, y:5, column: 'Col1', loads: ['A', { case: 'F', pz:pz, mx:mx, my:my }]});\r\n";
		
			AddAreaLoads(template);
			// Piles sit in Soil1, which must match the soil named on Slab1 in the script.
			AddPiles(template, "Soil1");
			AddSoilAtBaseOfPiles(template, "Soil2");

			return template;
		}
	}
}
