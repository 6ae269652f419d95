using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Client.Core.Services;
using Talrevan.Client.UI.MagicLibrary.Common;
using Talrevan.Client.UI.MagicLibrary.Menus;
using Xunit;

namespace Talrevan.Tests.Client
{
    /// <summary>
    /// Logs itself into RecordingCommand.Runs too, so one list shows the order in which both kinds
    /// of command ran; returning false is the failure under test.
    /// </summary>
    public class FailingCommand : AbstractCommand
    {
        public override bool Run() { RecordingCommand.Runs.Add(this); return false; }
    }

    public class RecordingCommand : AbstractMenuCommand
    {
        /// <summary>
        /// Static, so it outlives each test instance; the constructor clears it.
        /// </summary>
        public static readonly ArrayList Runs = new ArrayList();
        public override bool Run() { Runs.Add(this); return true; }
    }

    /// <summary>
    /// Tests in this collection share static state such as AddInTreeSingleton.AddInTree and
    /// RecordingCommand.Runs, so they must not run in parallel.
    /// </summary>
    [CollectionDefinition("Client", DisableParallelization = true)]
    public class ClientCollection { }

    [Collection("Client")]
    public class AddInFrameworkTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "talrevan-client-" + Guid.NewGuid().ToString("N"));

        public AddInFrameworkTests()
        {
            Directory.CreateDirectory(dir);
            // Cleared per test so the counts below see only this test's runs.
            RecordingCommand.Runs.Clear();
        }

        public void Dispose()
        {
            // Unset so a later test never picks up this test's tree.
            AddInTreeSingleton.AddInTree = null;
            Directory.Delete(dir, true);
        }

        private AddInTree Tree(string extensions)
        {
            string file = Path.Combine(dir, "test.addin");
            // The test assembly is imported so class attributes can name the command types in this
            // file.
            File.WriteAllText(file, "<AddIn name='test'><Runtime><Import assembly='Talrevan.Tests.dll'/></Runtime>"
                + "<Extension path='/Workspace/Services'/><Extension path='/Workspace/Subjects'/>" + extensions + "</AddIn>");
            return new AddInTree(file);
        }

        [Fact]
        public void FailingFirstAutostartCommandStopsTheStart()
        {
            AddInTreeSingleton.AddInTree = Tree("<Extension path='/Workspace/Autostart'>"
                + "<Class id='First' class='Talrevan.Tests.Client.FailingCommand'/>"
                + "<Class id='Second' class='Talrevan.Tests.Client.RecordingCommand'/></Extension>");

            // Autostart runs in document order; First returns false, so Second never runs and Runs
            // holds exactly one entry.
            Talrevan.Client.StartUp.StartUp.Main();

            Assert.Single(RecordingCommand.Runs);
            Assert.IsType<FailingCommand>(RecordingCommand.Runs[0]);
        }

        [Fact]
        public void PropertyServicePersistsAndReloadsProperties()
        {
            PropertyService before = new PropertyService(dir);
            before.InitializeService();
            before.SetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", 301);
            before.SetProperty("Talrevan.Client.UI.MagicLibrary.Common.VisualStyle", VisualStyle.Plain);
            before.SetProperty("Talrevan.Client.Options.ShutDown", true);
            // Unloading writes the properties into dir, and a fresh instance on the same folder
            // must read them back with their int, enum and bool types.
            before.UnloadService();

            PropertyService after = new PropertyService(dir);
            after.InitializeService();
            Assert.Equal(301, after.GetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", 0));
            Assert.Equal(VisualStyle.Plain, (VisualStyle)after.GetProperty("Talrevan.Client.UI.MagicLibrary.Common.VisualStyle", VisualStyle.IDE));
            Assert.True(after.GetProperty("Talrevan.Client.Options.ShutDown", false));
            // A key never set returns the default given.
            Assert.Equal(5, after.GetProperty("Talrevan.Client.NotSet", 5));
        }

        [Fact]
        public void MenuPathBuildsCommandsThatRunWithOwnerAndTag()
        {
            // Test.Enable is never set, so neither condition holds: Disable keeps Off but
            // disabled, Exclude drops Gone, and two items remain.
            AddInTree tree = Tree("<Extension path='/System/ContextMenu/Test'>"
                + "<MenuItem id='Run' label='Run' class='Talrevan.Tests.Client.RecordingCommand'/>"
                + "<Condition property='Test.Enable' equals='true' action='Disable'><MenuItem id='Off' label='Off' class='Talrevan.Tests.Client.RecordingCommand'/></Condition>"
                + "<Condition property='Test.Enable' equals='true' action='Exclude'><MenuItem id='Gone' label='Gone'/></Condition>"
                + "</Extension>");
            Control owner = new Control();
            Guid tag = Guid.NewGuid();

            // Owner and tag passed here must reach the command that runs on click.
            MenuCommand[] items = (MenuCommand[])tree.GetTreeNode("/System/ContextMenu/Test").BuildChildItems(owner, tag).ToArray(typeof(MenuCommand));
            // Only Run is clicked, so Runs holds one command.
            items[0].PerformClick();

            Assert.Equal(2, items.Length);
            Assert.False(items[1].Enabled);
            RecordingCommand command = Assert.IsType<RecordingCommand>(Assert.Single(RecordingCommand.Runs));
            Assert.Same(owner, command.Owner);
            Assert.Equal(tag, command.Tag);
        }
    }
}
