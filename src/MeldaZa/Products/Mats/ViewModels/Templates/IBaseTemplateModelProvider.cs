using MeldaZa.CoreAssets.AppManager.Mats.Core;
using MeldaZa.CoreAssets.AppManager.Mats.StorageModel;
using MeldaZa.CoreAssets.Units;

namespace MeldaZa.Products.Mats.ViewModels.Templates
{
	/// <summary>
	/// Interface for the factory that generates a base model to be used in a template file.
	/// </summary>
	public interface IBaseTemplateModelProvider
	{
		/// <summary>
		/// Creates the base model.
		/// </summary>
		/// <param name="unitSystem">The default model unit system.</param>
		/// <param name="designCode">The desgin code</param>
		MainStorageModel Create(UnitSystem unitSystem, DesignCodeId designCode);
	}
}
