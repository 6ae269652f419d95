/*
 * Menu command that shows the about dialog modally and returns true once it closes.
 */
using Talrevan.Client.Core;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;
using Talrevan.Client.Base.Gui;

using Talrevan.Client.ApplicationBase.Gui.Dialogs;

namespace Talrevan.Client.ApplicationBase.Commands
{
	public class About : AbstractMenuCommand
	{
		public override bool Run()
		{
            // The using block disposes the dialog as soon as ShowDialog returns.
            using(AboutDialog dialog = new AboutDialog())
            {
			    dialog.ShowDialog();
            }
			return true;
		}
	}
}
