/*
 * Archive collection whose elements are DesignParameters records.
 */
using MeldaZa.CoreAssets.Storage.MFC.Abstract;

namespace Materials.Legacy {
	[ArchiveClassName("MAT_DesPar_Array")]
	internal sealed class DesignParametersArray : ArchiveObjectArray<DesignParameters> {
	}
}
