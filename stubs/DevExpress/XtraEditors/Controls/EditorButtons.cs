// Stand-in for part of the DevExpress WinForms suite: the buttons shown at the side of a button editor, and their events.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>What a button shows; Combo (-5, as the designer code here casts it) opens a drop-down list.</summary>
    public enum ButtonPredefines { Glyph = 0, Ellipsis = 1, SpinUp = 2, SpinDown = 3, DropDown = 4, Combo = -5 }

    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis)
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
            Caption = string.Empty;
            Enabled = true;
            Visible = true;
            Width = -1;
        }

        public EditorButton(ButtonPredefines kind, string caption) : this(kind)
        {
            Caption = caption ?? string.Empty;
        }

        public ButtonPredefines Kind { get; set; }
        public string Caption { get; set; }
        public Image Image { get; set; }
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
        public bool IsLeft { get; set; }
        public int Width { get; set; }
        public object Tag { get; set; }
        public string ToolTip { get; set; }

        /// <summary>Position in the owning collection, -1 when not in one.</summary>
        public int Index { get { return Collection == null ? -1 : Collection.IndexOf(this); } }

        internal EditorButtonCollection Collection { get; set; }

        /// <summary>Text drawn on the button.</summary>
        public string DisplayText
        {
            get
            {
                // This stub shows the predefined kinds as text characters, whereas the suite
                // paints skin glyphs on these buttons.
                if (!string.IsNullOrEmpty(Caption)) return Caption;
                switch (Kind)
                {
                    case ButtonPredefines.Combo:
                    case ButtonPredefines.DropDown: return "\u25BE";
                    case ButtonPredefines.Ellipsis: return "...";
                    case ButtonPredefines.SpinUp: return "\u25B4";
                    case ButtonPredefines.SpinDown: return "\u25BE";
                    default: return string.Empty;
                }
            }
        }
    }

    public class EditorButtonCollection : List<EditorButton>
    {
        /// <summary>Raised when buttons are added or removed.</summary>
        public event EventHandler CollectionChanged;

        public new void Add(EditorButton button)
        {
            button.Collection = this;
            base.Add(button);
            OnChanged();
        }

        public void AddRange(EditorButton[] buttons)
        {
            foreach (EditorButton button in buttons) button.Collection = this;
            base.AddRange(buttons);
            OnChanged();
        }

        public new void Clear()
        {
            base.Clear();
            OnChanged();
        }

        public new bool Remove(EditorButton button)
        {
            bool removed = base.Remove(button);
            OnChanged();
            return removed;
        }

        private void OnChanged()
        {
            EventHandler handler = CollectionChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; private set; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}
