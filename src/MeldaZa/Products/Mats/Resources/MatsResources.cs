using System;
using System.IO;
using MeldaZa.CoreAssets.GUI.Framework.Services;

namespace MeldaZa.Products.Mats.Resources
{
	/// <summary>
	/// The program's cursors and splash window. The cursor files are missing, so each cursor is a
	/// plain 32x32 black-and-white placeholder drawn here (.cur data): an arrow pointing at its
	/// top-left hot spot, or a cross centred on it, with a small plus for the adding cursors.
	/// </summary>
	internal static class MatsResources
	{
		public static byte[] Black_Arrow_CursorData { get; } = Cursor(0, 0, Arrow);

		public static byte[] Black_Arrow_Add_CursorData { get; } = Cursor(0, 0, (x, y) => Arrow(x, y) || Plus(x, y));

		public static byte[] Cross_Add_CursorData { get; } = Cursor(15, 15, (x, y) => Cross(x, y) || Plus(x, y));

		/// <summary>
		/// The window shown while the program starts.
		/// </summary>
		public static IGenericLoaderWindow CreateSplashScreen() => new GenericLoaderWindow();

		// The shapes, x to the right and y down from the top-left pixel.
		private static bool Arrow(int x, int y) => y < 16 && x <= y * 2 / 3;

		private static bool Cross(int x, int y) => (x == 15 && y >= 5 && y <= 25) || (y == 15 && x >= 5 && x <= 25);

		private static bool Plus(int x, int y) => (x == 26 && y >= 22 && y <= 30) || (y == 26 && x >= 22 && x <= 30);

		/// <summary>
		/// A 32x32 monochrome .cur file: header, one directory entry (with the hot spot), the bitmap
		/// header, a two-colour palette, an empty XOR mask and the AND mask, clear (black) where the
		/// shape is and set (transparent) elsewhere; the rows run from the bottom up.
		/// </summary>
		private static byte[] Cursor(short hotSpotX, short hotSpotY, Func<int, int, bool> shape)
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
				writer.Write(hotSpotX);
				writer.Write(hotSpotY);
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
				for (var i = 0; i < MaskSize * 8; i++)
				{
					int x = i % 32, y = 31 - i / 32;
					if (!shape(x, y))
					{
						andMask[i / 8] |= (byte)(0x80 >> (i % 8));
					}
				}

				writer.Write(andMask);
				writer.Flush();
				return stream.ToArray();
			}
		}
	}
}
