/*
 * Reads a steel record from an archive: after the base fields come a label, then Young's modulus
 * and yield strength as consecutive floats.
 */
using MeldaZa.CoreAssets.Storage.MFC.Abstract;

namespace Materials.Legacy {
	[ArchiveClassName("MAT_Steel")]
	internal sealed class SteelMaterial : ArchiveObject {
		private string label;
		private float youngModulus;
		private float yieldStrength;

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

		public float YoungModulus
		{
			get
			{
				return youngModulus;
			}
			set
			{
				youngModulus = value;
			}
		}

		public float YieldStrength
		{
			get
			{
				return yieldStrength;
			}
			set
			{
				yieldStrength = value;
			}
		}

		public override void Deserialize(Archive archive)
		{
			base.Deserialize(archive);
			Label = archive.ReadString();
			// The two floats carry no tag, so only this call order tells them apart; reversing it
			// would swap modulus and strength silently.
			YoungModulus = archive.ReadFloat();
			YieldStrength = archive.ReadFloat();
		}
	}

	[ArchiveClassName("MAT_Steel_Array")]
	internal sealed class SteelMaterialArray : ArchiveObjectArray<SteelMaterial> { }
}
