// Stand-in for part of the DevExpress WinForms suite: named colour palettes of a chart.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.XtraCharts
{
    /// <summary>A named list of colours, used for the series in turn.</summary>
    public class Palette : CollectionBase
    {
        public Palette(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public int Add(Color color)
        {
            return InnerList.Add(color);
        }
    }

    /// <summary>The palettes a chart knows, by name; registering a name again replaces it.</summary>
    public class PaletteRepository
    {
        private readonly Dictionary<string, Palette> palettes = new Dictionary<string, Palette>();

        public void RegisterPalette(Palette palette)
        {
            palettes[palette.Name] = palette;
        }

        public string[] PaletteNames
        {
            get { return new List<string>(palettes.Keys).ToArray(); }
        }
    }

    public class Legend
    {
        public Legend()
        {
            Visible = true;
        }

        public bool Visible { get; set; }
    }
}
