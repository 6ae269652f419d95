/*
 * Menu commands that each forward one action to the open group email dialog, found through
 * AbstractDialog.CurrentDialog. Each command casts that dialog to GroupSendEmailDialog, so each
 * one works only while that dialog is the current one. Every Run returns true.
 */
using System.Windows.Forms;

using Talrevan.Client.Core;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;
using Talrevan.Client.Base.Gui;

using Talrevan.Client.ApplicationBase.Gui.Components;
using Talrevan.Client.ApplicationBase.Gui.Controls.ListView;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;

namespace Talrevan.Client.ApplicationBase.Commands
{
    public class ImportEmailAddress : AbstractMenuCommand
    {
        public override bool Run()
        {
            ((GroupSendEmailDialog)AbstractDialog.CurrentDialog).ImportEmailAddress();
            return true;
        }
    }
    /// <summary>
    /// Starts sending through the current group email dialog.
    /// </summary>
    public class SendEmail : AbstractMenuCommand
    {
        public override bool Run()
        {
            ((GroupSendEmailDialog)AbstractDialog.CurrentDialog).Send();
            return true;
        }
    }
    /// <summary>
    /// Asks the current group email dialog to stop sending.
    /// </summary>
    public class StopSend : AbstractMenuCommand
    {
        public override bool Run()
        {
            ((GroupSendEmailDialog)AbstractDialog.CurrentDialog).Stop();
            return true;
        }
    }
    /// <summary>
    /// Calls Export with true; ExportFailure below calls the same method with false.
    /// </summary>
    public class ExportSuccess : AbstractMenuCommand
    {
        public override bool Run()
        {
            ((GroupSendEmailDialog)AbstractDialog.CurrentDialog).Export(true);
            return true;
        }
    }
    public class ExportFailure : AbstractMenuCommand
    {
        public override bool Run()
        {
            ((GroupSendEmailDialog)AbstractDialog.CurrentDialog).Export(false);
            return true;
        }
    }
    /// <summary>
    /// Calls ReSendFailure on the current group email dialog.
    /// </summary>
    public class RetrySendFailure : AbstractMenuCommand
    {
        public override bool Run()
        {
            ((GroupSendEmailDialog)AbstractDialog.CurrentDialog).ReSendFailure();
            return true;
        }
    }
}
