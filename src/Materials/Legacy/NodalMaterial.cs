/*
 * Reads a nodal load record from an archive: after the base fields come a label, an integer load
 * case, then Mx, My and Pz in that order. The paired array class holds a sequence of these records
 * under its own archive name.
 */
using MeldaZa.CoreAssets.Storage.MFC.Abstract;
using MeldaZa.CoreAssets.AppManager.Mats.DataProviders.Legacy.Model.Entities;

namespace Materials.Legacy {
	[ArchiveClassName("MAT_Nodal")]
	internal sealed class NodalMaterial : ArchiveObject {
		private Cases loadCase;
		private string label;
		private float pz;
		private float mx;
		private float my;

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

		public float Mx
		{
			get
			{
				return mx;
			}
			set
			{
				mx = value;
			}
		}

		public float My
		{
			get
			{
				return my;
			}
			set
			{
				my = value;
			}
		}

		public override void Deserialize(Archive archive)
		{
			base.Deserialize(archive);
			Label = archive.ReadString();
			// The case is stored as a plain integer, and the cast accepts any value, including one
			// that matches no named Cases member.
			int intCase = archive.ReadInt();
			LoadCase = (Cases)intCase;
			Mx = archive.ReadFloat();
			My = archive.ReadFloat();
			Pz = archive.ReadFloat();
		}
	}

	[ArchiveClassName("MAT_Nodal_Array")]
	internal sealed class NodalMaterialArray : ArchiveObjectArray<NodalMaterial> { }
}
