// Stand-in for Vanara.PInvoke.Gdi32 (not served): with no palette device, no system palette entry is read, as on a true-colour display.
namespace Vanara.PInvoke
{
    public static class Gdi32
    {
        public static uint GetSystemPaletteEntries(HDC hdc, uint iStart, uint cEntries, PALETTEENTRY[] pPalEntries) => 0;
    }
}
