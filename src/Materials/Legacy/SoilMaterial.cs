/*
 * Reads a soil record from an archive: after the base fields come a label, then allowable pressure
 * and subgrade modulus as two floats, in that order.
 */
using MeldaZa.CoreAssets.Storage.MFC.Abstract;

namespace Materials.Legacy {
	[ArchiveClassName("MAT_Soil")]
	internal sealed class SoilMaterial : ArchiveObject {
		private string label;
		private float allowablePressure;
		private float subgradeModulus;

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

		public float AllowablePressure
		{
			get
			{
				return allowablePressure;
			}
			set
			{
				allowablePressure = value;
			}
		}

		public float SubgradeModulus
		{
			get
			{
				return subgradeModulus;
			}
			set
			{
				subgradeModulus = value;
			}
		}

		public override void Deserialize(Archive archive)
		{
			base.Deserialize(archive);
			Label = archive.ReadString();
			// Both values are floats read in sequence, so swapping these two calls would load each
			// into the other's property without any error.
			AllowablePressure = archive.ReadFloat();
			SubgradeModulus = archive.ReadFloat();
		}
	}

	[ArchiveClassName("MAT_Soil_Array")]
	internal sealed class SoilMaterialArray : ArchiveObjectArray<SoilMaterial> { }
}
