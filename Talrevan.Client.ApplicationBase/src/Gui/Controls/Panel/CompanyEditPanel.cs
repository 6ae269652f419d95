/*
 * Edits a single company record: the panel takes the tab pages of a CompanyEditControl, sizes
 * itself to that control, hides the tab strip, supplies an empty CompanyData set for new records
 * and resolves its CompanySubject lazily from SubjectManager.
 */
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Talrevan.Client.UI.MagicLibrary.Controls;
using Talrevan.Client.Pattern;
using Talrevan.Client.Base.Gui;
using Talrevan.Client.ApplicationBase.Business;
using Talrevan.Client.UI.Controls;
using Talrevan.Client.ApplicationBase.Gui.Components;

namespace Talrevan.Client.ApplicationBase.Gui.Controls.Panel
{
	/// <summary>
	/// Summary description for CompanyEditPanel.
	/// </summary>
	public class CompanyEditPanel : AbstractEditPanel
	{
		private CompanyEditControl control = null;
		public CompanyEditPanel() : base()
		{
			InitializeComponent();
			lblTitle.Text = "企业资料";
			// HideAlways keeps the tab headers of the added pages out of view.
			m_tabControl.HideTabsMode =Talrevan.Client.UI.MagicLibrary.Controls.TabControl.HideTabsModes.HideAlways;
		}

		#region implements AbstractEditPanel's methods
		protected override DataSet NewData()
		{
			// Gives the base class an empty typed CompanyData set.
			return new Talrevan.Business.Application.Entities.CompanyData();
		}
		#endregion

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			control = new CompanyEditControl();
			m_tabControl.TabPages.AddRange(control.TabPages);
			this.Size = control.Size;
		}

		protected override AbstractSubject Subject
		{
			get
			{
				// Looked up once and cached in m_subject; later reads reuse it.
				if(m_subject == null)
				{
					m_subject = (CompanySubject)SubjectManager.Subjects.GetSubject(typeof(CompanySubject));
				}
				return m_subject;
			}
		}
	}
}
