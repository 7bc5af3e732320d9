using DevExpress.XtraEditors;
using System.Windows.Forms;
using Matching;

namespace cymetix.Data.Format
{
	/// <summary>
	/// Base user control for format sub-panels. It holds the Project shared by derived controls.
	/// </summary>
	public class CommonFormatSubControl : DevExpress.XtraEditors.XtraUserControl
	{
		private System.ComponentModel.IContainer components = null;
        protected ProjectDocument project;

        public CommonFormatSubControl(): base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion

        /// <summary>
        /// Virtual so derived controls can react when a project is assigned. The base only stores
        /// the value.
        /// </summary>
        public virtual ProjectDocument Project
        {
            get
            {
                return project;
            }
            set
            {
                project = value;
            }
        }

    }
}
