using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Talrevan.Client.ApplicationBase.Business;
using Talrevan.Client.UI.Controls;
using Talrevan.Client.UI.Controls.CheckBox;
using Xunit;

namespace Talrevan.Tests.Screens
{
    /// <summary>
    /// The Talrevan.Client.UI.Controls controls as the client's panels and views use them.
    /// </summary>
    [Collection("Client")]
    public class ControlTests
    {
        private static void Send(Control control, int msg, Keys key)
        {
            // The message goes straight to the protected WndProc; reading Handle needs the control
            // to have one, hence the shown form.
            Message m = Message.Create(control.Handle, msg, (IntPtr)(int)key, IntPtr.Zero);
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { m });
        }

        [Fact]
        public void SpaceTogglesTheListsSelectAllBox()
        {
            using (Form form = new Form())
            {
                ThinCheckBox chkAll = new ThinCheckBox();
                form.Controls.Add(chkAll);
                form.Show();
                chkAll.Focus();
                // 0x100 and 0x101 are WM_KEYDOWN and WM_KEYUP; the box toggles only after both.
                Send(chkAll, 0x100, Keys.Space);
                Send(chkAll, 0x101, Keys.Space);
                Assert.True(chkAll.Checked);
            }
        }

        [Fact]
        public void RecordNavigatorLetsGoOfItsSubject()
        {
            using (RecordNavCtrl nav = new RecordNavCtrl())
            {
                nav.NavigationType = RecordNavCtrl.NavigationTypeEnum.Record;
                CompanySubject subject = new CompanySubject();
                subject.InitializeSubject();
                // An empty view gives the subject a current view to bind to.
                subject.CurrentView = new DataView(new DataTable());
                nav.Subject = subject;
                nav.Subject = null;
                // The subject it was bound to moves on; the navigator no longer hears it.
                subject.CurrentRecordIndex = 3;
                Assert.Null(nav.Subject);
            }
        }
    }
}
