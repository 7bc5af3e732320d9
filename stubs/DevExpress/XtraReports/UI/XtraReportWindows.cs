// Stand-in for part of the DevExpress WinForms suite: the report's preview and designer windows, here plain forms showing text.
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraPrinting.Control;
using DevExpress.XtraReports.UserDesigner;

namespace DevExpress.XtraReports.UI
{
    public partial class XtraReport
    {
        /// <summary>Builds the document and shows it in a modal window.</summary>
        public void ShowPreviewDialog()
        {
            using (Form form = CreatePreviewForm())
            {
                form.ShowDialog();
            }
        }

        /// <summary>Shows a modal window listing the bands and their controls.</summary>
        public void ShowDesignerDialog()
        {
            // A read-only text listing; DevExpress opens its end-user report designer, where bands
            // and controls can be edited.
            using (Form form = CreateTextForm())
            {
                TextBox text = (TextBox)form.Controls[0];
                form.Load += delegate
                {
                    OnDesignerLoaded(new DesignerLoadedEventArgs());
                    text.Text = DescribeLayout();
                };
                form.ShowDialog();
            }
        }

        /// <summary>
        /// Only the document view goes on this form; DevExpress's preview window also has a toolbar
        /// for printing, exporting and zooming.
        /// </summary>
        private Form CreatePreviewForm()
        {
            CreateDocument();
            Form form = new Form();
            form.Text = string.IsNullOrEmpty(Name) ? GetType().Name : Name;
            form.Size = new Size(800, 600);
            form.StartPosition = FormStartPosition.CenterParent;
            PrintControl view = new PrintControl();
            view.Dock = DockStyle.Fill;
            view.PrintingSystem = PrintingSystem;
            form.Controls.Add(view);
            return form;
        }

        private Form CreateTextForm()
        {
            Form form = new Form();
            form.Text = string.IsNullOrEmpty(Name) ? GetType().Name : Name;
            form.Size = new Size(640, 480);
            form.StartPosition = FormStartPosition.CenterParent;
            TextBox text = new TextBox();
            text.Multiline = true;
            text.ReadOnly = true;
            text.ScrollBars = ScrollBars.Both;
            text.WordWrap = false;
            text.Dock = DockStyle.Fill;
            text.Font = new Font(FontFamily.GenericMonospace, 9f);
            form.Controls.Add(text);
            return form;
        }

        /// <summary>One line per band and per control, indented by nesting.</summary>
        private string DescribeLayout()
        {
            StringBuilder text = new StringBuilder();
            text.AppendLine(GetType().Name + " " + Name);
            foreach (Band band in Bands)
            {
                Describe(band, 1, text);
            }
            return text.ToString();
        }

        private static void Describe(XRControl control, int depth, StringBuilder text)
        {
            text.Append(' ', depth * 2);
            text.Append(control.GetType().Name + " " + control.Name);
            if (!(control is Band))
            {
                text.Append(" (" + control.Location.X + ", " + control.Location.Y + ", " + control.Width + " x " + control.Height + ")");
            }
            else
            {
                text.Append(" (" + control.Height + ")");
            }
            if (!string.IsNullOrEmpty(control.Text))
            {
                text.Append(" \"" + control.Text + "\"");
            }
            text.AppendLine();
            foreach (XRControl child in control.Controls)
            {
                Describe(child, depth + 1, text);
            }
        }
    }
}
