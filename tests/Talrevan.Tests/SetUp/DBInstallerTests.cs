using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using SetUpDB;
using Xunit;

namespace Talrevan.Tests.SetUp
{
    public class DBInstallerTests
    {
        [Fact]
        public void Install_copies_the_source_bin_files_into_the_target_folder()
        {
            // A fresh folder under the temp path per run, so runs never share files; it is removed
            // at the end.
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(root, "source", "bin"));
            Directory.CreateDirectory(Path.Combine(root, "target"));
            File.WriteAllText(Path.Combine(root, "source", "bin", "Talrevan.Client.StartUp.exe"), "program");

            // The parameters installutil passes on its command line as /source= and /target=.
            var installer = new DBInstaller();
            installer.Context = new InstallContext(null, new[] { "source=" + Path.Combine(root, "source"), "target=" + Path.Combine(root, "target") });
            installer.Install(new Hashtable());

            Assert.Equal("program", File.ReadAllText(Path.Combine(root, "target", "Talrevan.Client.StartUp.exe")));

            // a file that can't be copied (no such target folder) fails the install
            installer.Context = new InstallContext(null, new[] { "source=" + Path.Combine(root, "source"), "target=" + Path.Combine(root, "missing") });
            // The same installer is reused with a target folder that was never created, so copying
            // the file fails.
            Assert.Throws<InstallException>(() => installer.Install(new Hashtable()));
            Directory.Delete(root, true);
        }
    }
}
