/*
 * Menu command that tells the current dialog to save and close, so that dialog must be an
 * AbstractEditDialog.
 */
using Talrevan.Client.Core;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;
using Talrevan.Client.UI.Controls;

using Talrevan.Client.ApplicationBase.Gui.Components;

namespace Talrevan.Client.ApplicationBase.Commands
{
    public class EditDialogSaveAndExit : AbstractMenuCommand
    {
        public override bool Run()
        {
            ((AbstractEditDialog)AbstractDialog.CurrentDialog).SaveAndExit();
            return true;
        }
    }
}
