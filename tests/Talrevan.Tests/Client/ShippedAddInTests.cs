using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Xml;
using Talrevan.Client.ApplicationBase.Business;
using Talrevan.Client.ApplicationBase.Commands;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;
using Talrevan.Client.GuiBase.Gui;
using Talrevan.Client.Pattern;
using Talrevan.Client.UI.MagicLibrary.Menus;
using Xunit;

namespace Talrevan.Tests.Client
{
    [Collection("Client")]
    public class ShippedAddInTests : IDisposable
    {
        /// <summary>
        /// Reads the addin file placed beside the test assembly.
        /// </summary>
        private static readonly string AddInFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Talrevan.Client.addin");
        private readonly AddInTree tree = new AddInTree(AddInFile);

        public ShippedAddInTests()
        {
            AddInTreeSingleton.AddInTree = tree;
            // Services are process-wide, so the resource service is added only once across tests.
            if (ServiceManager.Services.GetService(typeof(ResourceService)) == null)
                ServiceManager.Services.AddService(new ResourceService());
        }

        public void Dispose()
        {
            AddInTreeSingleton.AddInTree = null;
        }

        [Fact]
        public void BuildsAutostartCommandsAndSubjectsInOrder()
        {
            // Autostart order matters: sign-in, workbench set-up, the start view, then running the
            // workbench.
            ArrayList commands = tree.GetTreeNode("/Workspace/Autostart").BuildChildItems(null);
            Assert.Equal(new[] { typeof(SignInCommand), typeof(InitializeWorkbenchCommand), typeof(ShowStartViewContent), typeof(RunWorkbenchCommand) },
                commands.Cast<object>().Select(c => c.GetType()));

            SubjectManager.Subjects.InitializeSubjectsSubsystem("/Workspace/Subjects");
            Assert.IsType<CompanySubject>(SubjectManager.Subjects.GetSubject(typeof(CompanySubject)));
            Assert.IsType<ServerDataSubject>(SubjectManager.Subjects.GetSubject(typeof(ServerDataSubject)));
        }

        [Fact]
        public void EveryCommandIsRegisteredAndItsPathBuilds()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(AddInFile);
            // Any element with a class attribute counts as registering that type, whatever its
            // element name.
            var registered = doc.SelectNodes("//*[@class]").Cast<XmlElement>().Select(e => e.GetAttribute("class")).ToList();
            var commands = typeof(SignInCommand).Assembly.GetTypes()
                .Where(t => typeof(ICommand).IsAssignableFrom(t) && !t.IsAbstract).Select(t => t.FullName);
            // Each concrete ICommand in the client assembly must be named somewhere in the addin
            // file.
            Assert.Empty(commands.Except(registered));

            foreach (XmlElement extension in doc.SelectNodes("/AddIn/Extension"))
            {
                string path = extension.GetAttribute("path");
                // Only menu and toolbar paths are built, and each must give at least one item.
                if (path.Contains("/ContextMenu/") || path.EndsWith("MainMenu") || path.Contains("/ToolBar/"))
                    Assert.NotEmpty(tree.GetTreeNode(path).BuildChildItems(new System.Windows.Forms.Control(), Guid.NewGuid()));
            }
        }

        [Fact]
        public void EditDialogSaveFollowsItsProperty()
        {
            PropertyService properties = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
            // Another test may have registered the property service already; otherwise one backed
            // by the temp folder is added.
            if (properties == null)
                ServiceManager.Services.AddService(properties = new PropertyService(Path.GetTempPath()));
            const string key = "Talrevan.Client.ApplicationBase.EditDialog.MainMenu.Save.Enable";

            properties.SetProperty(key, "false");
            // The menu is built again after each change, since the enabled state is read when the
            // items are built.
            MenuCommand file = (MenuCommand)tree.GetTreeNode("/Dialogs/CompanyEditDialog/MainMenu").BuildChildItems(null)[0];
            Assert.False(file.MenuCommands[0].Enabled);

            properties.SetProperty(key, "true");
            file = (MenuCommand)tree.GetTreeNode("/Dialogs/CompanyEditDialog/MainMenu").BuildChildItems(null)[0];
            Assert.True(file.MenuCommands[0].Enabled);
        }
    }
}
