using System.Drawing;
using DevExpress.Utils;

namespace Analysis
{
    /// <summary>
    /// One highlight colour per rule (match rule or source): cells a rule marks are painted in its
    /// colour, and the legend shows the same colours on black. Past the end of the table the
    /// colours repeat.
    /// </summary>
    public class HighlightRules
    {
        public class Rule
        {
            public readonly Color Color;

            public Rule(Color color)
            {
                Color = color;
            }

            /// <summary>
            /// Paints a cell in the rule's colour with dark text.
            /// </summary>
            public void ApplyTo(AppearanceObject appearance)
            {
                appearance.BackColor = Color;
                appearance.ForeColor = Color.Black;
            }
        }

        private readonly Rule[] rules = new Rule[]
        {
            new Rule(Color.Yellow),
            new Rule(Color.Lime),
            new Rule(Color.Cyan),
            new Rule(Color.Orange),
            new Rule(Color.Violet),
            new Rule(Color.LightCoral),
            new Rule(Color.PaleGreen),
            new Rule(Color.LightSkyBlue),
        };

        public Rule GetRule(int index)
        {
            int count = rules.Length;
            return rules[((index % count) + count) % count];
        }
    }
}
