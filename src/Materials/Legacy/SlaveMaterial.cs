/*
 * Reads a record holding a one-byte flag and a label from an archive. Unlike the sibling material
 * records, the byte comes before the string, so the flag must be read first.
 */
using MeldaZa.CoreAssets.Storage.MFC.Abstract;

namespace Materials.Legacy {
	[ArchiveClassName("MAT_Slave")]
	internal sealed class SlaveMaterial : ArchiveObject {
		private string label;
		private byte flag;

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

		public byte Flag
		{
			get
			{
				return flag;
			}
			set
			{
				flag = value;
			}
		}

		public override void Deserialize(Archive archive)
		{
			base.Deserialize(archive);
			Flag = archive.ReadByte();
			Label = archive.ReadString();
		}
	}

	[ArchiveClassName("MAT_Slave_Array")]
	internal sealed class SlaveMaterialArray : ArchiveObjectArray<SlaveMaterial> { }
}
