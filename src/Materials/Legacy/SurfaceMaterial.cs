/*
 * Reads a surface load record from an archive: after the base fields come a label, an integer load
 * case and a single float Pz. This is the nodal record's layout without the Mx and My values.
 */
using MeldaZa.CoreAssets.Storage.MFC.Abstract;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy.Model.Entities;

namespace Materials.Legacy {
	[ArchiveClassName("MAT_Surface")]
	internal sealed class SurfaceMaterial : ArchiveObject {
		private Cases loadCase;
		private string label;
		private float pz;

		public Cases LoadCase
		{
			get
			{
				return loadCase;
			}
			set
			{
				loadCase = value;
			}
		}

		public string Label
		{
			get
			{
				return label;
			}
			set
			{
				label = value;
			}
		}

		public float Pz
		{
			get
			{
				return pz;
			}
			set
			{
				pz = value;
			}
		}

		public override void Deserialize(Archive archive)
		{
			base.Deserialize(archive);
			Label = archive.ReadString();
			// The stored integer is cast straight to Cases with no range check.
			int intCase = archive.ReadInt();
			LoadCase = (Cases)intCase;
			Pz = archive.ReadFloat();
		}
	}

	[ArchiveClassName("MAT_Surface_Array")]
	internal sealed class SurfaceMaterialArray : ArchiveObjectArray<SurfaceMaterial> { }
}
