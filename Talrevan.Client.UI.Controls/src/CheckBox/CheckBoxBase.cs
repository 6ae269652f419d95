using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Talrevan.Client.UI.Controls.CheckBox
{
	public class CheckBoxBase : System.Windows.Forms.CheckBox
	{
		private const int WM_KEYDOWN = 0x100;

		[DllImport("user32.dll", EntryPoint = "SendNotifyMessage")]
		public static extern int SendNotifyMessage(int hwnd, int msg, int wParam,int lParam);
		
		public CheckBoxBase()
		{
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			// Any key press but Space toggles the check state, including Tab and arrow keys; the
			// event is still passed on to base first. Space is left to the base, which toggles on
			// key-up.
			if (e.KeyCode != Keys.Space)
				this.Checked = !(this.Checked);
		}
	}
}
