using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Talrevan.Business;
using Talrevan.Client.ApplicationBase.Business;
using Talrevan.Client.ApplicationBase.Commands;
using Talrevan.Client.ApplicationBase.Gui.Dialogs;
using Talrevan.Client.ApplicationBase.Gui.Controls.ListView;
using Talrevan.Client.ApplicationBase.View.WorkbenchWindow;
using Talrevan.Client.Core.AddIns;
using Talrevan.Client.Core.Services;
using Talrevan.Client.Pattern;
using Talrevan.Client.UI.MagicLibrary.Menus;
using Talrevan.Tests.Server;
using Xunit;

namespace Talrevan.Tests.Screens
{
    /// <summary>
    /// The company view's dialogs against CompanyService in process.
    /// </summary>
    [Collection("Database")]
    public class CompanyViewTests
    {
        /// <summary>
        /// The subject is registered once per process and shared by these tests; this returns the
        /// registered one.
        /// </summary>
        private static CompanySubject Subject()
        {
            if (SubjectManager.Subjects.GetSubject(typeof(CompanySubject)) == null)
                SubjectManager.Subjects.AddSubject(new CompanySubject());
            return (CompanySubject)SubjectManager.Subjects.GetSubject(typeof(CompanySubject));
        }

        /// <summary>The control bound to the field, or else the one showing that text.</summary>
        private static Control FindField(Control parent, string field)
        {
            foreach (Control control in parent.Controls)
            {
                // The Tag match is tried before the Text match; the search is depth-first and
                // returns the first control found.
                Control found = field.Equals(control.Tag) || field == control.Text ? control : FindField(control, field);
                if (found != null)
                    return found;
            }
            return null;
        }

        [Fact]
        public void EditDialogSavesTheChangedFields()
        {
            new ScreenTests().Dispose();
            AddInTreeSingleton.AddInTree = new AddInTree(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Talrevan.Client.addin"));
            Subject();
            // The Guid suffix keeps the name unique in the shared database across runs.
            Talrevan.Business.Application.Entities.CompanyData data = ServerContext.NewCompany("编辑" + Guid.NewGuid().ToString("N"), "联系人", "浙江");
            ServiceInterfaces.Company.Merge(data);
            Guid id = data.Companys[0].CompanyId;
            using (CompanyEditDialog dialog = new CompanyEditDialog())
            {
                dialog.LoadData(id);
                Assert.Equal("联系人", FindField(dialog, "Person").Text);
                FindField(dialog, "Phone").Text = "0571-87654321";
                Assert.True(dialog.Controls.OfType<MenuControl>().Single().MenuCommands[0].MenuCommands[0].Enabled);
                dialog.SaveAndExit();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            // Unset before the assertion so a failing check still leaves no tree behind.
            AddInTreeSingleton.AddInTree = null;
            Assert.Equal("0571-87654321", ServiceInterfaces.Company.GetCompanyById(id).Companys[0].Phone);
        }

        [Fact]
        public void ExportWritesTheChosenFieldsOfTheListedCompanies()
        {
            // Eight hex characters make the keyword unique to this run.
            string key = "导出" + Guid.NewGuid().ToString("N").Substring(0, 8);
            for (int i = 1; i <= 2; i++)
            {
                Talrevan.Business.Application.Entities.CompanyData data = ServerContext.NewCompany(key + "公司" + i, "联系人" + i, "浙江");
                data.Companys[0].Phone = "0571-000" + i;
                ServiceInterfaces.Company.Merge(data);
            }
            // This name carries the key's hex part without its prefix, so a keyword search must
            // leave it out.
            ServiceInterfaces.Company.Merge(ServerContext.NewCompany("别家" + key.Substring(2), "联系人", "浙江"));
            Subject().Keyword = key;

            string file = Path.Combine(Path.GetTempPath(), key + ".txt");
            using (ExportDialog dialog = new ExportDialog())
            {
                foreach (ListViewItem item in dialog.ListView.Items)
                {
                    string field = ((DataRow)item.Tag)["Field"].ToString();
                    // Only FullName and Phone are checked, and they are written tab-separated in
                    // that order.
                    item.Checked = field == "FullName" || field == "Phone";
                }
                // a field list that offers the source page too: the text export leaves it out
                DataRow url = ((DataRow)dialog.ListView.Items[0].Tag).Table.NewRow();
                url["Field"] = "Url";
                dialog.ListView.Items.Add(new ListViewItem(new[] { "0", "来源网页" }) { Tag = url, Checked = true });
                dialog.File = file;
                ExportHelper export = new ExportHelper(dialog.File, dialog.ListView);
                export.MaxSize = dialog.MaxSize;
                // No dialog may appear during this export.
                Assert.Equal(0, Modal.Dismissing(export.Export));
            }
            string[] lines = File.ReadAllLines(file, Encoding.Default);
            File.Delete(file);
            // Sorted because the order of the exported rows is not checked.
            Array.Sort(lines, StringComparer.Ordinal);
            Assert.Equal(new[] { key + "公司1\t0571-0001", key + "公司2\t0571-0002" }, lines);
        }

        [Fact]
        public void ExportThroughTheCompanyWindowEndsWithFilesOfTheChosenSize()
        {
            string key = "分批" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Subject().Keyword = key;
            Subject().Reset();
            TargetWebDataCacher.Instance.Synchronize();
            string file = Path.Combine(Path.GetTempPath(), key + ".txt");
            using (new ScreenTests())
            using (Form form = new Form())
            {
                CompanyWorkbenchWindow window = null;
                // the trial notice as the list loads, the export dialog, then the offer to open the folder of the four files
                Assert.Equal(3, Modal.Dismissing(delegate
                {
                    window = new CompanyWorkbenchWindow();
                    form.Controls.Add(window);
                    form.Show();
                    // added once the window shows an empty list: a shown company page is encoded through Mono's
                    // System.Web, which swaps this test host's configuration for its own
                    for (int i = 1; i <= 130; i++)
                        ServiceInterfaces.Company.Merge(ServerContext.NewCompany(key + "公司" + i, "联系人", "浙江"));
                    // OnClick is protected, so the export button, found by its text, is clicked
                    // through reflection.
                    typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(FindField(window, "导出"), new object[] { EventArgs.Empty });
                    // Pumps messages until the progress dialog closes, for at most 60 seconds.
                    for (DateTime end = DateTime.Now.AddSeconds(60); Application.OpenForms.OfType<ExportProgressDialog>().Any() && DateTime.Now < end; )
                        Application.DoEvents();
                }, delegate(Form dialog)
                {
                    ExportDialog export = dialog as ExportDialog;
                    if (export == null)
                        return;
                    foreach (ListViewItem item in export.ListView.Items)
                        item.Checked = ((DataRow)item.Tag)["Field"].ToString() == "FullName";
                    export.File = file;
                    export.MaxSize = 40;  // files that end within the list's pages of 100
                    export.AcceptButton.PerformClick();
                }));
                Assert.Empty(Application.OpenForms.OfType<ExportProgressDialog>());
                window.DetailPanel.Subject = null;  // shows no company page of the later tests' records (see above)
            }
            // Split exports are named with _1, _2 and so on before the extension.
            string[][] files = Enumerable.Range(1, 4).Select(n => File.ReadAllLines(file.Replace(".txt", "_" + n + ".txt"), Encoding.Default)).ToArray();
            for (int n = 1; n <= 4; n++)
                File.Delete(file.Replace(".txt", "_" + n + ".txt"));
            // 130 companies at 40 lines a file give 40, 40, 40 and 10 across four files.
            Assert.Equal(new[] { 40, 40, 40, 10 }, files.Select(lines => lines.Length));
            // 130 distinct names show no company was lost or repeated where the list's pages of
            // 100 meet.
            Assert.Equal(130, files.SelectMany(lines => lines).Distinct().Count(name => name.StartsWith(key + "公司")));
        }

        [Fact]
        public void CompanyListShowsTheSubjectsPageAndPrintsCheckedWithinTheTrialQuota()
        {
            new ScreenTests().Dispose();
            string key = "列表" + Guid.NewGuid().ToString("N").Substring(0, 8);
            for (int i = 1; i <= 3; i++)
                ServiceInterfaces.Company.Merge(ServerContext.NewCompany(key + "公司" + i, "联系人", "浙江"));
            CompanySubject subject = Subject();
            subject.Keyword = key;
            subject.Reset();
            using (CompanyListView list = new CompanyListView())
            {
                list.Subject = subject;
                subject.GetFirstPage();
                Assert.Equal(3, list.Items.Count);
                // Row numbering starts at 1.
                Assert.Equal("1", list.Items[0].Text);

                list.Items[0].Checked = list.Items[2].Checked = true;
                PropertyService properties = (PropertyService)ServiceManager.Services.GetService(typeof(PropertyService));
                properties.SetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", 299);
                // With the counter at 299, printing the two checked companies shows one dialog and
                // leaves the counter at 299.
                Assert.Equal(1, Modal.Dismissing(list.PrintAllCheckedCompany));
                Assert.Equal(299, properties.GetProperty("Talrevan.Client.ApplicationBase.PrinterCounter", 0));

                // a row of another view is not found; a page reloaded once its companies are gone selects none
                Assert.Equal(-1, subject.FindItemIndex(new DataView(subject.CurrentView.Table.Copy())[0]));
                foreach (DataRowView row in subject.CurrentView)
                    ServiceInterfaces.Company.DeleteCompanyById((Guid)row["CompanyId"]);
                subject.GetCurrentPage();
                Assert.Empty(list.Items);
                Assert.Null(subject.CurrentItem);
                // Unbound before disposal so the shared subject stops updating this list.
                list.Subject = null;
            }
        }

        [Fact]
        public void PhoneCallAndSmsOpenForACompanyWithNoNumbers()
        {
            new ScreenTests().Dispose();
            Talrevan.Business.Application.Entities.CompanyData data = ServerContext.NewCompany("无号" + Guid.NewGuid().ToString("N"), "联系人", "浙江");
            ServiceInterfaces.Company.Merge(data);
            PhoneCall call = new PhoneCall();
            SendSMS sms = new SendSMS();
            call.Tag = sms.Tag = data.Companys[0].CompanyId;
            // Each command must show its dialog even when the company has no numbers.
            Assert.Equal(2, Modal.Dismissing(() => { call.Run(); sms.Run(); }));
        }
    }
}
