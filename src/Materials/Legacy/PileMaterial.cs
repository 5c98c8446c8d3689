/*
 * Reads a pile definition from an archive as a fixed run of fields after the base data: label, a
 * float value, soil, pile type and material indices, four dimensions, elastic modulus, length,
 * embedment and an integer DimEntered. The array class groups these records under its own archive
 * name.
 */
using MeldaZa.CoreAssets.Storage.MFC.Abstract;

namespace Materials.Legacy {
	[ArchiveClassName("MAT_Pile")]
	internal sealed class PileMaterial : ArchiveObject {
		private string label;
		private float value;
		private int soilIndex;
		private int pileType;
		private int materialIndex;
		private float dimension1;
		private float dimension2;
		private float dimension3;
		private float dimension4;
		private float modulusElasticity;
		private float pileLength;
		private float embed;
		private int dimEntered;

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
				// The setter's implicit parameter is also named value, so `this.` is what reaches
				// the field; without it the assignment would write the parameter back to itself.
				this.value = value;
			}
		}

		public int SoilIndex
		{
			get
			{
				return soilIndex;
			}
			set
			{
				soilIndex = value;
			}
		}

		public int PileType
		{
			get
			{
				return pileType;
			}
			set
			{
				pileType = value;
			}
		}

		public int MaterialIndex
		{
			get
			{
				return materialIndex;
			}
			set
			{
				materialIndex = value;
			}
		}

		public float Dimension1
		{
			get
			{
				return dimension1;
			}
			set
			{
				dimension1 = value;
			}
		}

		public float Dimension2
		{
			get
			{
				return dimension2;
			}
			set
			{
				dimension2 = value;
			}
		}

		public float Dimension3
		{
			get
			{
				return dimension3;
			}
			set
			{
				dimension3 = value;
			}
		}

		public float Dimension4
		{
			get
			{
				return dimension4;
			}
			set
			{
				dimension4 = value;
			}
		}

		public float ModulusElasticity
		{
			get
			{
				return modulusElasticity;
			}
			set
			{
				modulusElasticity = value;
			}
		}

		public float PileLength
		{
			get
			{
				return pileLength;
			}
			set
			{
				pileLength = value;
			}
		}

		public float Embed
		{
			get
			{
				return embed;
			}
			set
			{
				embed = value;
			}
		}

		public int DimEntered
		{
			get
			{
				return dimEntered;
			}
			set
			{
				dimEntered = value;
			}
		}

		/// <summary>
		/// Each read advances the archive, so the calls must keep the stored order: one string, one
		/// float, three ints, seven floats, one int. Reordering or dropping one call shifts every
		/// later field.
		/// </summary>
		public override void Deserialize(Archive archive)
		{
			// The base part comes first in the stream, so it is read before any field of this
			// class.
			base.Deserialize(archive);
			Label = archive.ReadString();
			Value = archive.ReadFloat();
			SoilIndex = archive.ReadInt();
			PileType = archive.ReadInt();
			MaterialIndex = archive.ReadInt();
			Dimension1 = archive.ReadFloat();
			Dimension2 = archive.ReadFloat();
			Dimension3 = archive.ReadFloat();
			Dimension4 = archive.ReadFloat();
			ModulusElasticity = archive.ReadFloat();
			PileLength = archive.ReadFloat();
			Embed = archive.ReadFloat();
			DimEntered = archive.ReadInt();
		}
	}

	[ArchiveClassName("MAT_Pile_Array")]
	internal sealed class PileMaterialArray : ArchiveObjectArray<PileMaterial> { }
}
