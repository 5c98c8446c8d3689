/*
 * Reads a thickness record, a label and one float value, from an archive after the base fields.
 * The layout is the same as the spring record and differs only in archive name.
 */
using MeldaZa.CoreAssets.Storage.MFC.Abstract;

namespace Materials.Legacy {
	[ArchiveClassName("MAT_Thickness")]
	internal sealed class ThicknessMaterial : ArchiveObject {
		private string label;
		private float value;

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

		public float Value
		{
			get
			{
				return this.value;
			}
			set
			{
				this.value = value;
			}
		}

		public override void Deserialize(Archive archive)
		{
			base.Deserialize(archive);
			Label = archive.ReadString();
			Value = archive.ReadFloat();
		}
	}

	[ArchiveClassName("MAT_Thickness_Array")]
	internal sealed class ThicknessMaterialArray : ArchiveObjectArray<ThicknessMaterial> { }
}
