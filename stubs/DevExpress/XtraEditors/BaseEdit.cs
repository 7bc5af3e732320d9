// Stand-in for part of the DevExpress WinForms suite: the base of the value editors (EditValue with changing/changed events, settings in Properties).
using System;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class BaseEdit : BaseControl
    {
        private RepositoryItem properties;
        private object editValue;

        public BaseEdit()
        {
            properties = CreateRepositoryItem();
            properties.OwnerEdit = this;
        }

        /// <summary>The settings object; each editor kind makes its own kind.</summary>
        protected virtual RepositoryItem CreateRepositoryItem()
        {
            return new RepositoryItem();
        }

        public RepositoryItem Properties { get { return properties; } }

        /// <summary>Makes this editor use the given settings (an in-place editor of a grid column).</summary>
        internal void UseProperties(RepositoryItem item)
        {
            properties = item;
            item.OwnerEdit = this;
            OnPropertiesChanged();
        }

        public virtual string EditorTypeName { get { return properties.EditorTypeName; } }

        public event EventHandler EditValueChanged
        {
            add { properties.EditValueChanged += value; }
            remove { properties.EditValueChanged -= value; }
        }

        public event ChangingEventHandler EditValueChanging
        {
            add { properties.EditValueChanging += value; }
            remove { properties.EditValueChanging -= value; }
        }

        /// <summary>The value edited. Setting it raises EditValueChanging (which may cancel) then EditValueChanged.</summary>
        [Bindable(true)]
        public virtual object EditValue
        {
            get { return editValue; }
            set { SetEditValue(value); }
        }

        /// <summary>Sets the value; returns false when a handler cancelled the change.</summary>
        protected bool SetEditValue(object value)
        {
            if (Equals(editValue, value)) return true;
            ChangingEventArgs e = new ChangingEventArgs(editValue, value);
            properties.RaiseEditValueChanging(this, e);
            if (e.Cancel)
            {
                OnEditValueRefused();
                return false;
            }
            editValue = e.NewValue;
            IsModified = true;
            OnEditValueChanged();
            return true;
        }

        /// <summary>Called when a change was cancelled, so the shown value goes back to EditValue.</summary>
        protected virtual void OnEditValueRefused()
        {
        }

        protected virtual void OnEditValueChanged()
        {
            base.Text = properties.GetDisplayText(editValue);
            properties.RaiseEditValueChanged(this, EventArgs.Empty);
        }

        public bool IsModified { get; set; }

        public virtual bool ReadOnly
        {
            get { return properties.ReadOnly; }
            set { properties.ReadOnly = value; }
        }

        public string ErrorText { get; set; }

        public virtual string DisplayText { get { return properties.GetDisplayText(editValue); } }

        /// <summary>Accepts the value being typed; true when it is valid.</summary>
        public virtual bool DoValidate()
        {
            return true;
        }

        /// <summary>Clears the value.</summary>
        public virtual void Reset()
        {
            EditValue = null;
        }

        /// <summary>Called when a setting in Properties changed.</summary>
        protected internal virtual void OnPropertiesChanged()
        {
            if (properties.Appearance.Options.UseFont) Font = properties.Appearance.Font;
            if (properties.Appearance.Options.UseForeColor) ForeColor = properties.Appearance.ForeColor;
            if (properties.Appearance.Options.UseBackColor) BackColor = properties.Appearance.BackColor;
        }
    }
}
