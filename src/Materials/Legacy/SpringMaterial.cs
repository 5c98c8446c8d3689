/*
 * Reads a spring record, a label followed by one float value, from an archive after the base
 * fields. The array class holds a list of these under its own archive name.
 */
using MeldaZa.CoreAssets.Storage.MFC.Abstract;

namespace Materials.Legacy {
	[ArchiveClassName("MAT_Spring")]
	internal sealed class SpringMaterial : ArchiveObject {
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

	[ArchiveClassName("MAT_Spring_Array")]
	internal sealed class SpringMaterialArray : ArchiveObjectArray<SpringMaterial> { }
}
