/*
 * Archive collection whose elements are LoadCombination records read from the stream.
 */
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy.Model.Entities;
using MeldaZa.CoreAssets.Storage.MFC.Abstract;

namespace Materials.Legacy {
	[ArchiveClassName("MAT_Combo_Array")]
	internal sealed class LoadCombinationArray : ArchiveObjectArray<LoadCombination> {
	}
}
