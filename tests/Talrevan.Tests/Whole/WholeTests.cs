using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Talrevan.Business;
using Talrevan.Business.Application.Entities;
using Talrevan.Client.ApplicationBase.Commands;
using Talrevan.SearchEngine.Core.Components;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.Core.AddIns.Codons;
using Talrevan.Tests.Screens;
using Talrevan.Tests.Server;
using Xunit;

namespace Talrevan.Tests.Whole
{
    /// <summary>The jobs a user starts from the menus, as the commands run them.</summary>
    [Collection("Client")]
    public class WorkbenchCommandTests
    {
        [Fact]
        public void LockedFullVersionCommandsOnlyShowTheirNotice()
        {
            using (new ScreenTests())
            {
                // All five commands run in turn inside one ScreenTests scope. Each is expected to
                // do nothing but show its notice.
                foreach (AbstractMenuCommand command in new AbstractMenuCommand[] { new BackUp(), new Restore(), new ClearData(), new ShowReBuildIndexDilaog(), new PrepareShutDown() })
                    Assert.Equal(1, Modal.Dismissing(() => command.Run()));
            }
        }

        [Fact]
        public void AboutOpensItsDialog()
        {
            using (new ScreenTests())
                Assert.Equal(1, Modal.Dismissing(() => new About().Run()));
        }

        [Fact]
        public void DuplicateRowProcessingKeepsEachRowOnce()
        {
            string source = Path.GetTempFileName(), target = source + ".out";
            // Five lines: "a", "b", " a" with a leading space, an empty line and "b". Two unique
            // rows are kept out of five read, in first-seen order.
            File.WriteAllText(source, "a@example.com\r\nb@example.com\r\n a@example.com\r\n\r\nb@example.com\r\n");
            int total;
            Assert.Equal(2, FileUniqueRowProcessDialog.Process(source, target, out total));
            Assert.Equal(5, total);
            Assert.Equal(new[] { "a@example.com", "b@example.com" }, File.ReadAllLines(target));
            File.Delete(source);
            File.Delete(target);
        }
    }

    /// <summary>A directory search as the one-key and shortcut panels run it: each hit is merged, and the result
    /// list opens it by its Url and Method (SearchListPanel parses the Method of every record it lists).</summary>
    [Collection("Database")]
    public class DirectorySearchTests
    {
        [Fact]
        public void DirectoryHitsAreMergedAndCarryTheirSourcePage()
        {
            ServerContext.SignIn(Guid.NewGuid(), "Trial");
            int total = 0;
            CompanyData hits = ServiceInterfaces.Authentication.GetCompanys("Keyword=泵&PageIndex=0", ref total);
            // The keyword is expected to match exactly one directory record.
            Assert.Equal(1, hits.Companys.Count);
            CompanyData company = new CompanyData();
            // A DataRow can belong to only one table, so the hit is copied by its values into a
            // new CompanyData before merging.
            DataRow copy = company.Tables[0].NewRow();
            copy.ItemArray = hits.Companys.Rows[0].ItemArray;
            company.Tables[0].Rows.Add(copy);
            ServiceInterfaces.Company.Merge(company);
            // Method is stored as text and parsed case-insensitively, as the result list does for
            // every record.
            Assert.Equal(HttpMethod.Get, (HttpMethod)Enum.Parse(typeof(HttpMethod), copy["Method"].ToString(), true));
            Assert.Equal("http://127.0.0.1/company/2", copy["Url"]);
        }
    }
}
