// Stand-in for part of the DevExpress WinForms suite: saving and loading a report's layout, here as plain XML of its bands and controls.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Xml;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public partial class XtraReport
    {
        /// <summary>Writes page settings, bands and controls to an XML file.</summary>
        public void SaveLayout(string fileName)
        {
            // Writes plain XML of only the properties set below; DevExpress saves the whole report
            // definition in its REPX format, so files saved here and there are not
            // interchangeable.
            XmlDocument document = new XmlDocument();
            document.AppendChild(WriteReport(document, this));
            document.Save(fileName);
        }

        /// <summary>Replaces page settings, bands and controls with those of a file SaveLayout wrote.</summary>
        public void LoadLayout(string fileName)
        {
            XmlDocument document = new XmlDocument();
            document.Load(fileName);
            ReadReport(document.DocumentElement, this);
            OnEndDeserializing(Version);
        }

        private static XmlElement WriteReport(XmlDocument document, XtraReport report)
        {
            XmlElement element = document.CreateElement("Report");
            element.SetAttribute("Name", report.Name ?? "");
            element.SetAttribute("Version", report.Version ?? "");
            element.SetAttribute("DataMember", report.DataMember ?? "");
            element.SetAttribute("Landscape", report.Landscape.ToString());
            element.SetAttribute("PageWidth", Number(report.PageWidth));
            element.SetAttribute("PageHeight", Number(report.PageHeight));
            element.SetAttribute("Margins", string.Join(",", Number(report.Margins.Left), Number(report.Margins.Right), Number(report.Margins.Top), Number(report.Margins.Bottom)));
            foreach (Band band in report.Bands)
            {
                element.AppendChild(WriteControl(document, band));
            }
            return element;
        }

        private static XmlElement WriteControl(XmlDocument document, XRControl control)
        {
            XmlElement element = document.CreateElement("Control");
            // The bare class name is stored, so a control of any class not listed in
            // CreateControl, including a subclass, is written but makes LoadLayout throw;
            // DevExpress loads any serializable control type.
            element.SetAttribute("Type", control.GetType().Name);
            element.SetAttribute("Name", control.Name ?? "");
            element.SetAttribute("Text", control.Text ?? "");
            element.SetAttribute("Bounds", string.Join(",", Number(control.Location.X), Number(control.Location.Y), Number(control.Width), Number(control.Height)));
            element.SetAttribute("TextAlignment", control.TextAlignment.ToString());
            if (control.Font != null)
            {
                element.SetAttribute("Font", control.Font.Name + "," + control.Font.Size.ToString(CultureInfo.InvariantCulture) + "," + control.Font.Style);
            }
            XRCheckBox checkBox = control as XRCheckBox;
            if (checkBox != null)
            {
                element.SetAttribute("Checked", checkBox.Checked.ToString());
            }
            XRPageInfo pageInfo = control as XRPageInfo;
            if (pageInfo != null)
            {
                element.SetAttribute("PageInfo", pageInfo.PageInfo.ToString());
            }
            XRSubreport subreport = control as XRSubreport;
            if (subreport != null && subreport.ReportSource != null)
            {
                element.AppendChild(WriteReport(document, subreport.ReportSource));
            }
            foreach (XRControl child in control.Controls)
            {
                element.AppendChild(WriteControl(document, child));
            }
            return element;
        }

        private static void ReadReport(XmlElement element, XtraReport report)
        {
            if (element == null || element.Name != "Report")
            {
                throw new FormatException("Not a report layout: " + (element == null ? "" : element.Name));
            }
            report.Name = element.GetAttribute("Name");
            report.Version = element.GetAttribute("Version");
            report.DataMember = element.GetAttribute("DataMember");
            report.Landscape = bool.Parse(element.GetAttribute("Landscape"));
            report.PageWidth = int.Parse(element.GetAttribute("PageWidth"), CultureInfo.InvariantCulture);
            report.PageHeight = int.Parse(element.GetAttribute("PageHeight"), CultureInfo.InvariantCulture);
            int[] margins = Numbers(element.GetAttribute("Margins"));
            report.Margins = new Margins(margins[0], margins[1], margins[2], margins[3]);
            report.Bands.Clear();
            foreach (XmlElement child in element.SelectNodes("Control"))
            {
                Band band = ReadControl(child) as Band;
                if (band != null)
                {
                    report.Bands.Add(band);
                }
            }
        }

        private static XRControl ReadControl(XmlElement element)
        {
            XRControl control = CreateControl(element.GetAttribute("Type"));
            control.Name = element.GetAttribute("Name");
            control.Text = element.GetAttribute("Text");
            int[] bounds = Numbers(element.GetAttribute("Bounds"));
            control.Location = new Point(bounds[0], bounds[1]);
            control.Size = new Size(bounds[2], bounds[3]);
            control.TextAlignment = (TextAlignment)Enum.Parse(typeof(TextAlignment), element.GetAttribute("TextAlignment"));
            if (element.HasAttribute("Font"))
            {
                string[] font = element.GetAttribute("Font").Split(',');
                control.Font = new Font(font[0], float.Parse(font[1], CultureInfo.InvariantCulture), (FontStyle)Enum.Parse(typeof(FontStyle), string.Join(",", font, 2, font.Length - 2)));
            }
            if (control is XRCheckBox)
            {
                ((XRCheckBox)control).Checked = bool.Parse(element.GetAttribute("Checked"));
            }
            if (control is XRPageInfo)
            {
                ((XRPageInfo)control).PageInfo = (PageInfo)Enum.Parse(typeof(PageInfo), element.GetAttribute("PageInfo"));
            }
            XmlElement nested = element.SelectSingleNode("Report") as XmlElement;
            if (control is XRSubreport && nested != null)
            {
                XtraReport source = new XtraReport();
                ReadReport(nested, source);
                ((XRSubreport)control).ReportSource = source;
            }
            foreach (XmlElement child in element.SelectNodes("Control"))
            {
                control.Controls.Add(ReadControl(child));
            }
            return control;
        }

        /// <summary>A new control of one of the kinds a layout can hold.</summary>
        private static XRControl CreateControl(string type)
        {
            // Only these fifteen classes can be read back; DevExpress's own loading is not limited
            // to a fixed list.
            switch (type)
            {
                case "DetailBand": return new DetailBand();
                case "PageHeaderBand": return new PageHeaderBand();
                case "PageFooterBand": return new PageFooterBand();
                case "ReportHeaderBand": return new ReportHeaderBand();
                case "ReportFooterBand": return new ReportFooterBand();
                case "TopMarginBand": return new TopMarginBand();
                case "BottomMarginBand": return new BottomMarginBand();
                case "XRLabel": return new XRLabel();
                case "XRCheckBox": return new XRCheckBox();
                case "XRLine": return new XRLine();
                case "XRPictureBox": return new XRPictureBox();
                case "XRPageInfo": return new XRPageInfo();
                case "XRPanel": return new XRPanel();
                case "XRSubreport": return new XRSubreport();
                case "XRChart": return new XRChart();
                default: throw new FormatException("Unknown report control: " + type);
            }
        }

        private static string Number(int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        private static int[] Numbers(string text)
        {
            return Array.ConvertAll(text.Split(','), part => int.Parse(part, CultureInfo.InvariantCulture));
        }
    }
}
