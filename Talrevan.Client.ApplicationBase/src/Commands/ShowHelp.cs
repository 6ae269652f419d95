/*
 * Opens Help.chm from the entry assembly's folder at its table of contents, parented to the
 * workbench.
 */
using System.Windows.Forms;
using System.IO;
using System.Reflection;

using Talrevan.Client.Base.Gui;
using Talrevan.Client.Core;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;

using Talrevan.Client.ApplicationBase.Gui;

namespace Talrevan.Client.ApplicationBase.Commands
{
	public class ShowHelp : AbstractMenuCommand
	{
		public override bool Run()
		{
            FileUtilityService fileUtilityService = (FileUtilityService)ServiceManager.Services.GetService(typeof(FileUtilityService));
            // The path is built from the entry executable's location, so it does not depend on the
            // current working directory.
            string helpFile = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + Path.DirectorySeparatorChar + "Help.chm";
            // When the file is missing, nothing is shown and Run still returns true.
            if (fileUtilityService.TestFileExists(helpFile))
            {
                Help.ShowHelp((Form)WorkbenchSingleton.Workbench, helpFile, HelpNavigator.TableOfContents);
            }
            return true;
		}
	}
}
