/*
 * Opens the web address stored in the application settings with the shell's default handler.
 */
using System.Configuration;

using Talrevan.Client.Core;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;
using Talrevan.Client.Shell;

using Talrevan.Client.ApplicationBase.Gui;

namespace Talrevan.Client.ApplicationBase.Commands
{
	public class Go2Web : AbstractMenuCommand
	{
		public override bool Run()
		{
			ShellExecute shellexe = new ShellExecute();
            // AppSettings returns null when the key is absent from the configuration file.
            shellexe.Path = ConfigurationSettings.AppSettings["Talrevan.Product.Company.Web"];
            shellexe.Execute();
			return true;
		}
	}
}
