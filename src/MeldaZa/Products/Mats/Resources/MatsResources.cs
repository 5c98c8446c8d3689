using System.IO;
using MeldaZa.CoreAssets.GUI.Framework.Services;

namespace MeldaZa.Products.Mats.Resources
{
	/// <summary>
	/// The program's cursors and splash window. The cursor files are missing, so each cursor is a
	/// blank 32x32 placeholder (.cur data with a fully transparent mask).
	/// </summary>
	internal static class MatsResources
	{
		public static byte[] Black_Arrow_CursorData { get; } = BlankCursor();

		public static byte[] Black_Arrow_Add_CursorData { get; } = BlankCursor();

		public static byte[] Cross_Add_CursorData { get; } = BlankCursor();

		/// <summary>
		/// The window shown while the program starts.
		/// </summary>
		public static IGenericLoaderWindow CreateSplashScreen() => new GenericLoaderWindow();

		/// <summary>
		/// A 32x32 monochrome .cur file: header, one directory entry, the bitmap header, a
		/// two-colour palette, an empty XOR mask and an all-set (transparent) AND mask.
		/// </summary>
		private static byte[] BlankCursor()
		{
			const int MaskSize = 32 * 32 / 8;
			const int ImageSize = 40 + 8 + MaskSize * 2;
			using (var stream = new MemoryStream())
			using (var writer = new BinaryWriter(stream))
			{
				writer.Write((short)0);
				writer.Write((short)2);
				writer.Write((short)1);
				writer.Write((byte)32);
				writer.Write((byte)32);
				writer.Write((byte)0);
				writer.Write((byte)0);
				writer.Write((short)0);
				writer.Write((short)0);
				writer.Write(ImageSize);
				writer.Write(22);
				writer.Write(40);
				writer.Write(32);
				writer.Write(64);
				writer.Write((short)1);
				writer.Write((short)1);
				writer.Write(0);
				writer.Write(MaskSize * 2);
				writer.Write(0);
				writer.Write(0);
				writer.Write(0);
				writer.Write(0);
				writer.Write(0);
				writer.Write(0xFFFFFF);
				writer.Write(new byte[MaskSize]);
				var andMask = new byte[MaskSize];
				for (var i = 0; i < MaskSize; i++)
				{
					andMask[i] = 0xFF;
				}

				writer.Write(andMask);
				writer.Flush();
				return stream.ToArray();
			}
		}
	}
}
