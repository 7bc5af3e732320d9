// Stand-in for part of the DevExpress WinForms suite: the printing system, which here holds a document as pages of plain text.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DevExpress.XtraPrinting
{
    /// <summary>
    /// Holds the pages of the document last built (each a block of plain text) and which preview
    /// commands are shown. Viewers listen to the two change events.
    /// </summary>
    public class PrintingSystemBase : Component
    {
        private readonly List<string> pages = new List<string>();
        private readonly Dictionary<PrintingSystemCommand, CommandVisibility> visibility = new Dictionary<PrintingSystemCommand, CommandVisibility>();

        /// <summary>Raised when the pages are replaced.</summary>
        public event EventHandler DocumentChanged;

        /// <summary>Raised when a command is shown or hidden.</summary>
        public event EventHandler CommandChanged;

        public IList<string> Pages
        {
            get { return pages.AsReadOnly(); }
        }

        /// <summary>Replaces the document with the given pages.</summary>
        public void SetPages(IEnumerable<string> newPages)
        {
            pages.Clear();
            pages.AddRange(newPages);
            EventHandler handler = DocumentChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>The whole document as text, pages parted by a form feed line.</summary>
        public string GetText()
        {
            return string.Join(Environment.NewLine + "\f" + Environment.NewLine, pages);
        }

        public void SetCommandVisibility(PrintingSystemCommand[] commands, CommandVisibility value)
        {
            foreach (PrintingSystemCommand command in commands)
            {
                visibility[command] = value;
            }
            EventHandler handler = CommandChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public CommandVisibility GetCommandVisibility(PrintingSystemCommand command)
        {
            CommandVisibility value;
            return visibility.TryGetValue(command, out value) ? value : CommandVisibility.All;
        }
    }

    public class PrintingSystem : PrintingSystemBase
    {
        public PrintingSystem()
        {
        }

        public PrintingSystem(IContainer container)
        {
            container.Add(this);
        }
    }
}
