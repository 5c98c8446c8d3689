/*
 * Builds a 256-entry colour table and a matching Windows palette entry array once, in the static
 * constructor. Field initializers run first, so the sixteen fixed colours exist when the
 * constructor copies them into indices 10–25 and fills ten-to-fifteen-step ramps between indices
 * 34 and 252. LoadSystemPalette then reads the first and last ten system palette entries through
 * the screen device context, puts them into Colors at 0–9 and 246–255, and writes Colors 10–245
 * into SystemPalette. ToColorRef and FromColorRef convert between Color and an integer with red in
 * the low byte.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Vanara.PInvoke;
using static Vanara.PInvoke.Gdi32;
using static Vanara.PInvoke.User32;

namespace ContourDrawing
{
    internal static class PaletteColors
    {
        /// <summary>
        /// Entry i of this list ends up in Colors[10 + i]; each value is read through FromColorRef,
        /// so its low byte is red.
        /// </summary>
        private static readonly List<Color> staticColors = new List<Color>
        {
            FromColorRef(0x000000),
            FromColorRef(0x000080),
            FromColorRef(0x008000),
            FromColorRef(0x008080),
            FromColorRef(0x800000),
            FromColorRef(0x800080),
            FromColorRef(0x808000),
            FromColorRef(0xC0C0C0),
            FromColorRef(0x808080),
            FromColorRef(0x0000FF),
            FromColorRef(0x00FF00),
            FromColorRef(0x00FFFF),
            FromColorRef(0xFF0000),
            FromColorRef(0xFF00FF),
            FromColorRef(0xFFFF00),
            FromColorRef(0xFFFFFF)
        };

        public static List<Color> StaticColors
        {
            get { return staticColors; }
        }

        /// <summary>
        /// Drops alpha and packs red into bits 0–7, green into 8–15 and blue into 16–23. Example: R
        /// 0x12, G 0x34, B 0x56 gives 0x563412. FromColorRef reverses this and restores full alpha.
        /// </summary>
        public static int ToColorRef(this Color color)
        {
            return color.R | color.G << 8 | color.B << 16;
        }

        /// <summary>
        /// The channel is decided by argument position (red, green, blue), not by the name of the
        /// local a caller passes.
        /// </summary>
        private static Color FromRgb(byte red, byte green, byte blue)
        {
            return Color.FromArgb(255, red, green, blue);
        }

        static void LoadSystemPalette()
        {
            // GetDC with a null window handle gives a device context for the whole screen; it is
            // released before the arrays are processed.
            var hdc = GetDC(HWND.NULL);
            // Each call fills its array from the first element, so entries 246–255 go through a
            // separate ten-entry buffer and are then copied into place.
            GetSystemPaletteEntries(hdc, 0U, 10U, SystemPalette);
            var upperEntries = new PALETTEENTRY[10];
            GetSystemPaletteEntries(hdc, 246U, 10U, upperEntries);
            ReleaseDC(HWND.NULL, hdc);
            Array.Copy(upperEntries, 0, SystemPalette, 246, 10);
            for (var i = 0; i < 10; i++)
            {
                ref var lower = ref SystemPalette[i];
                ref var upper = ref SystemPalette[i + 246];
                // The twenty system entries lose their flags, and their colours replace Colors 0–9
                // and 246–255, including the 246–252 values the last grey ramp wrote.
                lower.peFlags = 0;
                upper.peFlags = 0;
                Colors[i] = Color.FromArgb(lower.peRed, lower.peGreen, lower.peBlue);
                Colors[i + 246] = Color.FromArgb(upper.peRed, upper.peGreen, upper.peBlue);
            }

            // The other 236 entries take their RGB from Colors, including the unset indices 26–33
            // and 64–127, whose default Color yields zero components. PC_NOCOLLAPSE asks Windows
            // to give each its own palette slot instead of matching it to an existing system
            // colour.
            for (var index = 10; index < 246; index++)
            {
                ref var entry = ref SystemPalette[index];
                var color = Colors[index];
                entry.peRed = color.R;
                entry.peGreen = color.G;
                entry.peBlue = color.B;
                entry.peFlags = PC.PC_NOCOLLAPSE;
            }

            // These two overrides come after the copy above, so SystemPalette[128] and [243] keep
            // the constructor's grey of 156, while Colors holds the new values.
            Colors[128] = Color.FromArgb(255, 192, 192, 192);
            Colors[243] = Color.FromArgb(255, 176, 244, 230);
        }

        /// <summary>
        /// A zero value maps to opaque black. Other values take full alpha over the colour read
        /// the way ToColorRef packs it: red in the low byte, then green, then blue.
        /// </summary>
        static Color FromColorRef(int colorRef)
        {
            if (colorRef == 0)
                return Color.Black;
            return Color.FromArgb(255, colorRef & 0xFF, colorRef >> 8 & 0xFF, colorRef >> 16 & 0xFF);
        }

        /// <summary>
        /// Public and writable; the static constructor creates it with 256 entries.
        /// </summary>
        public static PALETTEENTRY[] SystemPalette;
        private static readonly Color[] colors;

        public static Color[] Colors
        {
            get { return colors; }
        }

        /// <summary>
        /// Field initializers, including staticColors, run before this body, so StaticColors is
        /// ready when indices 10–25 are filled.
        /// </summary>
        static PaletteColors()
        {
            SystemPalette = new PALETTEENTRY[256];
            colors = new Color[256];

            for (int i = 10; i <= 25; i++)
            {
                Colors[i] = StaticColors[i - 10];
            }

            // Indices 34–48 get red 255, green 200 + 4i and blue 128 + 4i. The 255 clamp only
            // engages at i = 14, where green would be 256.
            for (int i = 0; i < 15; i++)
            {
                byte green = 0xFF;

                int element = (200 + i * 4);
                byte blue = element > 255 ? (byte)255 : (byte)element;

                element = (128 + i * 4);
                byte red = element > 255 ? (byte)255 : (byte)element;
                Colors[34 + i] = FromRgb(green, blue, red);
            }
            // Indices 128–142 hold greys from 156 to 240. Multiplying before the integer division
            // makes each step exactly 84 / 14 = 6.
            for (int i = 0; i < 15; i++)
            {
                byte red = (byte)(0x9C + i * (240 - 0x9C) / 14);

                byte green = (byte)(0x9C + i * (240 - 0x9C) / 14);

                byte blue = (byte)(0x9C + i * (240 - 0x9C) / 14);
                Colors[128 + i] = FromRgb(red, green, blue);
            }
            // Indices 49–63 get red 255, with green and blue rising together from 141 to 192; i *
            // 51 / 14 truncates, so i = 1 gives 144 and the steps are uneven.
            for (int i = 0; i < 15; i++)
            {
                byte green = 0xFF;

                byte red = (byte)(0x8D + i * (192 - 0x8D) / 14);

                byte blue = (byte)(0x8D + i * (192 - 0x8D) / 14);
                Colors[49 + i] = FromRgb(green, red, blue);
            }
            // From index 143, ten-step blocks sit end to end through index 252; here red and green
            // are 125 + 5i with blue 220.
            for (int i = 0; i < 10; i++)
            {
                byte green = (byte)(125 + i * 5);

                byte red = (byte)(125 + i * 5);

                byte blue = 0xDC;
                Colors[143 + i] = FromRgb(green, red, blue);
            }
            for (int i = 0; i < 10; i++)
            {
                byte red = (byte)(3 + i * 3);

                byte green = (byte)(85 + i * 5);

                byte blue = (byte)(192 + i * 6);
                Colors[153 + i] = FromRgb(red, green, blue);
            }
            for (int i = 0; i < 10; i++)
            {
                byte red = (byte)(59 + i * 9);

                byte green = (byte)(147 + i * 7);

                byte blue = (byte)(156 + i * 6);
                Colors[163 + i] = FromRgb(red, green, blue);
            }
            for (int i = 0; i < 10; i++)
            {
                byte red = 0;

                byte green = (byte)(130 + i * 8);

                byte blue = 0;
                Colors[173 + i] = FromRgb(red, green, blue);
            }
            // Red and blue share one value; at i = 9 it is 150, with green 254.
            for (int i = 0; i < 10; i++)
            {
                byte red = (byte)(51 + i * 11);

                byte green = (byte)(227 + i * 3);

                byte blue = red;
                Colors[183 + i] = FromRgb(red, green, blue);
            }
            // Indices 193–202 get red 255, green 200 + 5i up to 245 and blue 128 + 5i.
            for (int i = 0; i < 10; i++)
            {
                byte green = 0xFF;

                int element = (200 + i * 5);
                byte blue = element > 255 ? (byte)255 : (byte)element;

                element = (128 + i * 5);
                byte red = element > 255 ? (byte)255 : (byte)element;
                Colors[193 + i] = FromRgb(green, blue, red);
            }
            for (int i = 0; i < 10; i++)
            {
                byte red = (byte)(210 + i * 5);

                byte green = (byte)(i * 15);

                byte blue = (byte)(i * 15);
                Colors[203 + i] = FromRgb(red, green, blue);
            }
            for (int i = 0; i < 10; i++)
            {
                byte green = 0xFF;

                byte red = (byte)(136 + i * 6);

                byte blue = (byte)(i * 12);
                Colors[213 + i] = FromRgb(green, red, blue);
            }
            for (int i = 0; i < 10; i++)
            {
                byte green = (byte)(126 + i * 6);

                byte red = (byte)(126 + i * 6);

                byte blue = 0;
                Colors[223 + i] = FromRgb(green, red, blue);
            }
            for (int i = 0; i < 10; i++)
            {
                byte red = (byte)(128 + i * 8);

                byte green = 0;

                byte blue = (byte)(137 + i * 7);
                Colors[233 + i] = FromRgb(red, green, blue);
            }
            // Indices 243–252 hold greys from 156 to 240 in truncated steps of 84i / 9;
            // LoadSystemPalette later replaces 243 and 246–252.
            for (int i = 0; i < 10; i++)
            {
                byte red = (byte)(156 + i * (240 - 156) / 9);

                byte green = (byte)(156 + i * (240 - 156) / 9);

                byte blue = (byte)(156 + i * (240 - 156) / 9);
                Colors[243 + i] = FromRgb(red, green, blue);
            }

            // Must run last, because it reads Colors 10–245 and overwrites entries filled above.
            LoadSystemPalette();
        }
    }
}
