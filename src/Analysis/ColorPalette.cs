using System.Drawing;

namespace Analysis
{
    /// <summary>
    /// Colours that tell sources (pages) apart: column headers, source markers and the legend use
    /// the entry of the same index, so one source has one colour everywhere. Past the end of the
    /// table the colours repeat.
    /// </summary>
    public static class ColorPalette
    {
        public class ColorEntry
        {
            public Color BackColor;
            public Color BackColor2;
            public Color ForeColor;

            public ColorEntry(Color backColor, Color backColor2, Color foreColor)
            {
                BackColor = backColor;
                BackColor2 = backColor2;
                ForeColor = foreColor;
            }
        }

        private static readonly ColorEntry[] entries = new ColorEntry[]
        {
            new ColorEntry(Color.LightSkyBlue, Color.SteelBlue, Color.Black),
            new ColorEntry(Color.LightGreen, Color.SeaGreen, Color.Black),
            new ColorEntry(Color.Khaki, Color.DarkGoldenrod, Color.Black),
            new ColorEntry(Color.LightSalmon, Color.IndianRed, Color.Black),
            new ColorEntry(Color.Plum, Color.MediumOrchid, Color.Black),
            new ColorEntry(Color.PaleTurquoise, Color.CadetBlue, Color.Black),
            new ColorEntry(Color.Wheat, Color.Peru, Color.Black),
            new ColorEntry(Color.Silver, Color.DimGray, Color.White),
        };

        public static ColorEntry GetEntry(int index)
        {
            int count = entries.Length;
            return entries[((index % count) + count) % count];
        }
    }
}
