using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Talrevan.Client.Pattern
{
	/// <summary>
	/// Summary description for AbstractCustomizeControl.
	/// </summary>
	public abstract class AbstractCustomizeControl : System.Windows.Forms.UserControl, ICustomize
	{
		private System.ComponentModel.Container components = null;
		public AbstractCustomizeControl()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Customize runs on Load rather than in the constructor, so a derived control applies
			// its settings after its own constructor and designer code have run, just before first
			// display.
			this.Load += new EventHandler(AbstractCustomizeControl_Load);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion

		#region ICustomize 成员

		public abstract void Customize();

		#endregion
		#region ICustomize 成员


		public abstract void ShowCustomizeSetting();

		#endregion

		/// <summary>
		/// Raised once per Load, which fires when the control is first shown.
		/// </summary>
		private void AbstractCustomizeControl_Load(object sender, EventArgs e)
		{
			Customize();
		}
	}
}
