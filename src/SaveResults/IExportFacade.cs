/*
 * Declares a facade that imports layout geometry into an external-format model and exports that
 * model through a writer.
 */
using Base;
using MeldaZa.CoreAssets.DataExchange.ExternFormat;

namespace SaveResults
{
	public interface IExportFacade
	{
		IExternFormatMainModel ImportModel(LayoutGeometry geometry);
		bool? Export(IExternFormatWriter writer, IExternFormatMainModel model);
	}
}
