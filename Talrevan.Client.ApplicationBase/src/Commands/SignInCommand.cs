/*
 * Shows the login form modally and returns true only when it closes with DialogResult.OK.
 */
using System.Windows.Forms;

using Talrevan.Client.Core;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;

using Talrevan.Client.Base.Gui;

using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.ApplicationBase.View.Content;

namespace Talrevan.Client.ApplicationBase.Commands
{
    public class SignInCommand : AbstractCommand
    {
        public override bool Run()
        {
            LoginForm loginForm = new LoginForm();
            // Cancel or closing the form any other way gives a result other than OK, so Run
            // returns false.
            if (loginForm.ShowDialog() == DialogResult.OK)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
