// Stand-in for part of the DevExpress WinForms suite: an editor's settings object ("Properties"), shared by a standalone editor or a grid column's in-place editor.
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        private bool readOnly;
        private int updateCount;

        public RepositoryItem()
        {
            Name = string.Empty;
            NullText = string.Empty;
            AutoHeight = true;
            Enabled = true;
            Appearance = new AppearanceObject();
            AppearanceDisabled = new AppearanceObject();
            AppearanceFocused = new AppearanceObject();
            AppearanceReadOnly = new AppearanceObject();
            DisplayFormat = new FormatInfo();
            EditFormat = new FormatInfo();
            Appearance.Changed += delegate { OnPropertiesChanged(); };
        }

        public string Name { get; set; }
        public bool AutoHeight { get; set; }
        public bool Enabled { get; set; }
        public object Tag { get; set; }
        public string NullText { get; set; }
        public BorderStyles BorderStyle { get; set; }
        public AppearanceObject Appearance { get; private set; }
        public AppearanceObject AppearanceDisabled { get; private set; }
        public AppearanceObject AppearanceFocused { get; private set; }
        public AppearanceObject AppearanceReadOnly { get; private set; }
        public FormatInfo DisplayFormat { get; private set; }
        public FormatInfo EditFormat { get; private set; }

        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; OnPropertiesChanged(); }
        }

        /// <summary>The editor these settings belong to (the last one made from them, for a grid column's item).</summary>
        public BaseEdit OwnerEdit { get; internal set; }

        public virtual string EditorTypeName { get { return "BaseEdit"; } }

        public event EventHandler EditValueChanged;
        public event ChangingEventHandler EditValueChanging;
        public event EventHandler PropertiesChanged;

        /// <summary>A new editor of this item's kind that uses these settings (for in-place editing).</summary>
        public BaseEdit CreateEditor()
        {
            BaseEdit editor = CreateEditorInstance();
            editor.UseProperties(this);
            return editor;
        }

        protected virtual BaseEdit CreateEditorInstance()
        {
            return new TextEdit();
        }

        /// <summary>Lets a handler change the text shown for a value.</summary>
        public event CustomDisplayTextEventHandler CustomDisplayText;

        /// <summary>The text shown for a value, after CustomDisplayText handlers.</summary>
        public string GetDisplayText(object editValue)
        {
            string text = FormatDisplayText(editValue);
            CustomDisplayTextEventHandler handler = CustomDisplayText;
            if (handler == null) return text;
            CustomDisplayTextEventArgs e = new CustomDisplayTextEventArgs(editValue, text);
            handler(OwnerEdit ?? (object)this, e);
            return e.DisplayText;
        }

        /// <summary>The text shown for a value by this kind of item.</summary>
        protected virtual string FormatDisplayText(object editValue)
        {
            if (editValue == null || editValue is DBNull) return NullText;
            return DisplayFormat.GetDisplayText(editValue);
        }

        public virtual void Assign(RepositoryItem item)
        {
            if (item == null) return;
            Name = item.Name;
            AutoHeight = item.AutoHeight;
            Enabled = item.Enabled;
            Tag = item.Tag;
            NullText = item.NullText;
            BorderStyle = item.BorderStyle;
            readOnly = item.readOnly;
            Appearance.Assign(item.Appearance);
            DisplayFormat.FormatType = item.DisplayFormat.FormatType;
            DisplayFormat.FormatString = item.DisplayFormat.FormatString;
            EditFormat.FormatType = item.EditFormat.FormatType;
            EditFormat.FormatString = item.EditFormat.FormatString;
            OnPropertiesChanged();
        }

        public virtual void BeginInit()
        {
            updateCount++;
        }

        public virtual void EndInit()
        {
            if (updateCount > 0) updateCount--;
            OnPropertiesChanged();
        }

        public void BeginUpdate()
        {
            BeginInit();
        }

        public void EndUpdate()
        {
            EndInit();
        }

        protected bool IsUpdating { get { return updateCount > 0; } }

        /// <summary>Tells the owning editor that a setting changed, so it shows it.</summary>
        protected internal void OnPropertiesChanged()
        {
            if (updateCount > 0) return;
            if (OwnerEdit != null) OwnerEdit.OnPropertiesChanged();
            EventHandler handler = PropertiesChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected internal virtual void RaiseEditValueChanging(object sender, ChangingEventArgs e)
        {
            ChangingEventHandler handler = EditValueChanging;
            if (handler != null) handler(sender, e);
        }

        protected internal virtual void RaiseEditValueChanged(object sender, EventArgs e)
        {
            EventHandler handler = EditValueChanged;
            if (handler != null) handler(sender, e);
        }
    }
}
