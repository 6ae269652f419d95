/*
 * Starts the client: registers services, initializes services and subjects from add-in tree paths,
 * and builds the autostart commands. The first command gates startup; if it succeeds, subjects are
 * initialized again and the remaining commands run in order. Afterwards the web data cache is
 * serialized, then subjects and services are unloaded.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using Talrevan.Client.Core;
using Talrevan.Client.Core.Services;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Pattern;
using Talrevan.Business;
using Talrevan.Client.Core.AddIns.Codons;

namespace Talrevan.Client.StartUp
{
    /// <summary>
    /// 程序主入口
    /// </summary>
    public class StartUp
    {
        [STAThread]
        public static void Main()
        {
            LoadService();
            LoadSubject();
            // Index 0 runs alone as a gate, so at least one autostart child must exist or
            // commands[0] throws.
            ArrayList commands = AddInTreeSingleton.AddInTree.GetTreeNode("/Workspace/Autostart").BuildChildItems(null);
            if (!((ICommand)commands[0]).Run())
            {
                Application.Exit();
            }
            else
            {
                LoadSubject();
                if(!StartCommand(commands))
                {
                    Application.Exit();
                }

                // Also reached after a failed command, since Application.Exit does not end Main.
                TargetWebDataCacher.Instance.Serialize();

                SubjectManager.Subjects.UnloadAllSubjects();
                ServiceManager.Services.UnloadAllServices();
            }          
        }

        public static bool StartCommand(ArrayList commands)
        {
            // Starts at 1 because Main already ran the first command; stops at the first failure.
            for (int i = 1; i < commands.Count; i++)
            {
                if (!((ICommand)commands[i]).Run())
                {
                    return false;
                }
            }

            return true;
        }

        private static void LoadService()
        {
            try
            {
                ServiceManager.Services.AddService(new MessageService());
                ServiceManager.Services.AddService(new ResourceService());
                // Any exception here only shows its message, and startup continues.
                ServiceManager.Services.InitializeServicesSubsystem("/Workspace/Services");
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private static void LoadSubject()
        {
            SubjectManager.Subjects.InitializeSubjectsSubsystem("/Workspace/Subjects");
        }
    }
}
