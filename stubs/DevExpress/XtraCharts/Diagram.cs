// Stand-in for part of the DevExpress WinForms suite: the chart diagram and its axes, held as set.
using System.ComponentModel;

namespace DevExpress.XtraCharts
{
    public class Diagram
    {
    }

    public class AxisRange
    {
        public bool SideMarginsEnabled { get; set; }
    }

    public class Axis2D
    {
        public Axis2D()
        {
            Range = new AxisRange();
        }

        public AxisRange Range { get; private set; }

        /// <summary>The panes the axis shows in, as the serialized text the designer wrote.</summary>
        public string VisibleInPanesSerializable { get; set; }
    }

    public class Axis : Axis2D
    {
    }

    /// <summary>A diagram with an argument (X) axis and a value (Y) axis.</summary>
    public class XYDiagram : Diagram, ISupportInitialize
    {
        public XYDiagram()
        {
            AxisX = new Axis();
            AxisY = new Axis();
        }

        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        public PaneLayoutDirection PaneLayoutDirection { get; set; }

        /// <summary>True when the axes are swapped (bars run across).</summary>
        public bool Rotated { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
