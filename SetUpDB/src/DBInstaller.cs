using System.Collections;
using System.Configuration.Install;
using System.Data.SqlClient;
using System.IO;
using Talrevan.Client.Win32;

namespace SetUpDB
{
  [System.ComponentModel.RunInstallerAttribute(true)]
  public class DBInstaller : System.Configuration.Install.Installer
  {
    /// <summary> 
    /// Required designer variable. 
    /// </summary> 
    private System.Data.SqlClient.SqlConnection sqlConnection1;
    private System.ComponentModel.Container components = null;

    public DBInstaller()
    {
      // This call is required by the Designer. 
      InitializeComponent();
    }

    public override void Install(IDictionary stateSaver)
    {
      // Base runs first so its state is saved before the custom steps run.
      base.Install(stateSaver);

      try
      {
        this.CopyFiles();
      }
      catch (System.Exception e)
      {
        // A file not copied fails the install, so the installer reports it and rolls back.
        throw new InstallException("复制程序文件失败：" + e.Message, e);
      }

      try
      {
        //set zone
        InternetZoneMapping mapping =
          new InternetZoneMapping();

        // Zone 1 is the local intranet zone; any exception stops the remaining entries and is
        // ignored.
        mapping.Add(1, "about:blank");
        mapping.Add(1, "about:security_talrevan.client.startup.exe");
        mapping.Add(1, "about:security_talrevan.searchengine.startup.exe");
      }
      catch
      {
      }
    }

    private void CopyFiles()
    {
      // Context.Parameters reads installer arguments such as /source= and /target=; a missing
      // "source" makes Path.Combine throw, which fails the install.
      string sourcePath = Path.Combine(base.Context.Parameters["source"], "bin");
      if (Directory.Exists(sourcePath))
      {
        string[] files = Directory.GetFiles(sourcePath);
        string fileName;
        string destFile;
        foreach (string s in files)
        {
          fileName = Path.GetFileName(s);
          destFile = Path.Combine(base.Context.Parameters["target"], fileName);
          // Overwrite is true, so files already in the target folder are replaced; any failure
          // aborts the remaining copies and fails the install.
          File.Copy(s, destFile, true);
        }
      }
    }

    /// <summary> 
    /// Clean up any resources being used. 
    /// </summary> 
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
          components.Dispose();
      }

      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify  
    /// the contents of this method with the code editor. 
    /// </summary> 
    private void InitializeComponent()
    {
      this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
      // 
      // sqlConnection1 
      // 
      this.sqlConnection1.ConnectionString = "workstation id=\"BUILD-WORKSTATION\";packet size=4096;integrated security=SSPI;data" +
          " source=\"(local)\\talrevan\";persist security info=False;initial catalog=master";
    }
    #endregion
  }
}
