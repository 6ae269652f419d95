/*
 * Exports the company records that match the current company search to one or more files, either
 * tab-separated text or an HTML table saved under an .xls name. Records are fetched in pages of
 * 100 through GetCompanys, using the criteria held by the shared CompanySubject, and the columns
 * come from the checked items of the supplied ListView. Rows are gathered until MaxSize of them
 * fill a file, and that file is written before the next one is started, so a large result set is
 * split across numbered files. The offset i and the page index carry the read position from one
 * file to the next. Progressing is raised as records are consumed, and Finished is raised once the
 * export ends.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Data;

using Talrevan.Client.Pattern;
using Talrevan.Client.ApplicationBase.Business;
using Talrevan.Client.Core.Services;
using Talrevan.Business;


namespace Talrevan.Client.ApplicationBase.Gui.Dialogs
{
    public class ExportHelper
    {
        /// <summary>
        /// Total number of matching records, overwritten through ref by every GetCompanys call.
        /// </summary>
        private int recordCounter = 0;
        /// <summary>
        /// Must be set to a nonzero value before Export, because the total is divided by it; zero
        /// throws, and Export only shows that error in a message box.
        /// </summary>
        private int maxSize = 0;
        private string file;
        private ListView lstField;
        private int fileCounter = 0;
        /// <summary>
        /// Counts the records consumed across all files of one export, not just those in the
        /// current file.
        /// </summary>
        private int currentRecordIndex = 0;
        private bool canOpen = true;
        /// <summary>
        /// Read at every page fetch, so all pages use the same keyword, date range, category,
        /// province, city and web-source filter.
        /// </summary>
        private CompanySubject companySubject = (CompanySubject)SubjectManager.Subjects.GetSubject(typeof(CompanySubject));
        private DataSet ds;


        PropertyService ps = (PropertyService)Talrevan.Client.Core.Services.ServiceManager.Services.GetService(typeof(PropertyService));
        /// <summary>
        /// 当前要导出的文件名
        /// </summary>
        public string File
        {
            get
            {
                return file;
            }
        }
        /// <summary>
        /// 是否自动打开导出的文件
        /// </summary>
        public bool CanOpen
        {
            get
            {
                return canOpen;
            }
        }
        /// <summary>
        /// 记录总数
        /// </summary>
        public int RecordCounter
        {
            get
            {
                return recordCounter;
            }
            set
            {
                recordCounter = value;
            }
        }
        /// <summary>
        /// 每个文件的最大记录数
        /// </summary>
        public int MaxSize
        {
            get
            {
                return maxSize;
            }
            set
            {
                maxSize = value;
            }
        }
        /// <summary>
        /// 文件计数器
        /// </summary>
        public int FileCounter
        {
            get
            {
                return fileCounter;
            }
        }
        /// <summary>
        /// 当前记录集索引
        /// </summary>
        public int CurrentRecordIndex
        {
            get
            {
                return currentRecordIndex;
            }
            set
            {
                // Equal values are ignored, so progress is reported only when the index really
                // moves.
                if (value != currentRecordIndex)
                {
                    currentRecordIndex = value;
                    // The step grows with the result size: with 5000 records Progressing fires at
                    // 100, 200 and so on, and with 20000 it fires at 1000, 2000 and so on.
                    int interval = 100;
                    if (RecordCounter > 10000)
                    {
                        interval = 1000;
                    }
                    if (value % interval == 0)
                    {
                        OnProgress(EventArgs.Empty);
                    }
                }
                
            }
        }

        public event EventHandler Progressing;
        public event EventHandler Finished;

        /// <summary>
        /// Used only by the text export, which uses it to remember every value already written; it
        /// is cleared at the start of each text export.
        /// </summary>
        System.Collections.Hashtable exportedValues = new System.Collections.Hashtable();
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="file"></param>
        /// <param name="listView"></param>
        public ExportHelper(string file, ListView listView)
        {
            this.file = file;
            lstField = listView;
        }
        /// <summary>
        /// 根据扩展名选择导出的方式
        /// </summary>
        public void Export()
        {
            try
            {
                // The check is case-sensitive, so any name not ending exactly in ".txt", such as
                // ".TXT", takes the Excel path.
                if (file.EndsWith(".txt"))
                {
                    ExportAsText();
                }
                else
                {
                    ExportAsExcel();
                }
            }
            catch (Exception ex)
            {
                // Errors are swallowed after being shown, so Finished below fires on failure as
                // well as on success.
                MessageBox.Show(ex.Message);
            }

            this.OnFinished(EventArgs.Empty);
        }
        
        #region Excel
        /// <summary>
        /// 生成Excel文件头
        /// </summary>
        private string GetExcelHeader()
        {
            string header = "<html><head><meta http-equiv='Content-Type' content='text/html; charset=gb2312'>";
            header += "<style>";
            header += " .Atable TD { border:1.0pt solid gray}";
            header += " .black8 { border-right:1px solid #808080;border-bottom:1px solid #808080;}";
            header += ".black9 {border-right:1px solid #808080;border-left:1px solid #808080;border-bottom:1px solid #808080;}";
            header += "td {font-size:12px;font-family:宋体;color:#333333;line-height:150%;}";
            header += " </style></head>";
            header += " <body leftmargin='0' topmargin='0'> ";
            header += " <table width='770'  border='0' cellpadding='5' cellspacing='0'> ";
            header += "  <tr> <td height='20' valign='top'>";
            header += "	　<table class='Atable'   style='TABLE-LAYOUT: fixed' cellSpacing='0' cellPadding='3' width='760' border='0'>";
            // The header starts with a fixed sequence column, then adds one column per checked
            // field in ListView order, titled from the item's second subitem.
            header += "			<tbody><tr bgColor='#B9D9F2' height='30'> <td  class='black9' nowrap><b>序号</b></td>";
            int i = 0;
            string colText;
            foreach (ListViewItem item in lstField.CheckedItems)
            {
                colText = item.SubItems[1].Text;
                // Only the first field column gets class black9, which also draws a left border.
                if (i == 0)
                {
                    header = header + "<td  class='black9' nowrap><b>" + colText + "</b></td>";
                }
                else
                {
                    header = header + "<td  class='black8' nowrap><b>" + colText + "</b></td>";
                }
                i++;
            }
            i = 0;
            header += "  </tr></tbody> </table>";
            header += "<table style='TABLE-LAYOUT: fixed' cellSpacing='0' cellPadding='3' width='760' border='0'>";
            header += " <tbody>";
            return header;
        }

        /// <summary>
        /// Builds each file as one HTML string (header, rows, footer) and writes it only when the
        /// file is full or the records run out.
        /// </summary>
        private void ExportAsExcel()
        {
            string header = GetExcelHeader();
            string footer = "</td></tr></table></body></html>";
            string content = string.Empty;
            fileCounter = 1;
            int i = 0;
            int page = 0;


            // Fetches page 0 with 100 rows per page; the ref argument also refreshes
            // recordCounter.
            ds = ServiceInterfaces.Company.GetCompanys(companySubject.Keyword, companySubject.StartDate, companySubject.EndDate, companySubject.Category, companySubject.Province, companySubject.City, companySubject.FromWeb, 100, page ,  ref recordCounter);
            // For example, 250 records with MaxSize 100 gives 2, so numbered file names are used;
            // 80 records gives 0, so the given name is kept.
            int fileCount = (recordCounter / maxSize);

            while (currentRecordIndex < recordCounter)
            {
                
                int size = 0;
                // If the first page is empty, the method returns without writing any file.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return;
                }
                while (size < maxSize && currentRecordIndex < recordCounter)
                {
                    // i lets a page that was only partly used by the previous file resume at its
                    // next unread row.
                    for (int j = i; j < ds.Tables[0].Rows.Count; j++)
                    {
                        DataRow row = ds.Tables[0].Rows[j];
                        string part = string.Empty;
                        // The index is increased before it is written, so sequence numbers start
                        // at 1 and continue across files.
                        CurrentRecordIndex++;
                        // The shading follows the row's position within the page, not within the
                        // file.
                        if (j % 2 == 0)
                        {
                            part = "<tr>";
                        }
                        else
                        {
                            part = "<tr bgcolor='#f0f0f0'>";
                        }
                        part += "<td class='black9'>" + currentRecordIndex.ToString() + "</td>";
                        string fieldName;
                        foreach (ListViewItem item in lstField.CheckedItems)
                        {
                            fieldName = ((DataRow)item.Tag)["Field"].ToString();
                            // Angle brackets are removed from values so that no value can open or
                            // close tags in the table markup.
                            part += "<td class='black8'>" + row[fieldName].ToString().Replace("<", "").Replace(">", "") + "</td>";
                        }
                        part += "</tr>";
                        content += part;
                        size++;
                        if (size >= maxSize)
                        {
                            // With MaxSize 150 and pages of 100, the file fills at row 49 of page
                            // 1, so i becomes 50 and the next file resumes there; filling on row
                            // 99 resets i to 0 instead.
                            i = j + 1;
                            if (i == ds.Tables[0].Rows.Count)
                            {
                                i = 0;
                            }
                            break;
                        }
                    }
                    // The page is used up but the file still has room, so the next page is fetched
                    // and read from its first row.
                    if (size < maxSize && currentRecordIndex < recordCounter)
                    {
                        page++;
                        ds = ServiceInterfaces.Company.GetCompanys(companySubject.Keyword, companySubject.StartDate, companySubject.EndDate, companySubject.Category, companySubject.Province, companySubject.City, companySubject.FromWeb, 100, page,  ref recordCounter);
                        i = 0;
                        if (ds.Tables[0].Rows.Count == 0)
                        {
                            break;
                        }
                    }
                    // the next page only once this one is used up (i back at 0)
                    else if (i == 0) page++;
                }

                string actFile = string.Empty;
                // Numbered names replace ".xls" with "_N.xls", so "a.xls" becomes a_1.xls, a_2.xls
                // and so on; exactly MaxSize records still yields a_1.xls.
                if (fileCount > 0)
                {
                    actFile = file.Replace(".xls", "_" + fileCounter.ToString() + ".xls");
                }
                else
                {
                    actFile = file;
                }

                
                // An existing file is overwritten, and the content is written with the system's
                // default ANSI code page.
                using (StreamWriter writer = new StreamWriter(actFile, false, System.Text.Encoding.Default))
                {
                    writer.Write(header + content + footer);
                    content = string.Empty;
                }
                
                fileCounter++;
                // A new page is fetched only when the current one is used up; otherwise the next
                // file continues from row i of the same DataSet.
                if (i == 0 && currentRecordIndex < recordCounter)
                {
                    ds = ServiceInterfaces.Company.GetCompanys(companySubject.Keyword, companySubject.StartDate, companySubject.EndDate, companySubject.Category, companySubject.Province, companySubject.City, companySubject.FromWeb, 100, page ,  ref recordCounter);
                }
            }
         
        }

        #endregion

        #region Text



        /// <summary>
        /// Follows the same paging and splitting as the Excel export, but writes each row's values
        /// on one line separated by tabs, with no header or sequence number.
        /// </summary>
        private void ExportAsText()
        {
            exportedValues.Clear();
            string content = string.Empty;
            fileCounter = 1;
            int i = 0;
            int page = 0;

            ds = ServiceInterfaces.Company.GetCompanys(companySubject.Keyword, companySubject.StartDate, companySubject.EndDate, companySubject.Category, companySubject.Province, companySubject.City, companySubject.FromWeb, 100, page ,  ref recordCounter);
            int fileCount = (recordCounter / maxSize);

            while (currentRecordIndex < recordCounter)
            {
                int size = 0;
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return;
                }
                while (size < maxSize && currentRecordIndex < recordCounter && currentRecordIndex < recordCounter)
                {
                    for (int j = i; j < ds.Tables[0].Rows.Count; j++)
                    {
                        DataRow row = ds.Tables[0].Rows[j];
                        string part = string.Empty;
                        CurrentRecordIndex++;
                        //根据查询条件 显示内容
                        foreach (ListViewItem item in lstField.CheckedItems)
                        {
                            string itemCol = ((DataRow)item.Tag)["Field"].ToString().ToLower();
                            // Fields named fromweb or url, compared in lower case, are left out of
                            // text output.
                            if (itemCol == "fromweb" || itemCol == "url") continue;
                            string partPerItem = row[itemCol].ToString().Trim();
                            // Each value is written only the first time it appears anywhere in the
                            // export; repeats in later rows or files are dropped.
                            if (!exportedValues.ContainsKey(partPerItem))
                            {
                                if (part.Length == 0)
                                {
                                    part = partPerItem;
                                }
                                else
                                {
                                    part = part + '\t' + partPerItem;
                                }
                                exportedValues.Add(partPerItem, null);
                            }
                        }

                        //显示完一组后换行
                        if (part.Length > 0)
                        {
                            size++;
                            content = content + part + "\r\n";

                        }
                        if (size >= maxSize)
                        {
                            i = j + 1;
                            if (i == ds.Tables[0].Rows.Count)
                            {
                                i = 0;
                            }
                            break;
                        }

                    }

                    if (size < maxSize && currentRecordIndex < recordCounter)
                    {
                        page++;
                        ds = ServiceInterfaces.Company.GetCompanys(companySubject.Keyword, companySubject.StartDate, companySubject.EndDate, companySubject.Category, companySubject.Province, companySubject.City, companySubject.FromWeb, 100, page,  ref recordCounter);
                        i = 0;
                        if (ds.Tables[0].Rows.Count == 0)
                            break;
                    }
                    // the next page only once this one is used up (i back at 0)
                    else if (i == 0) page++;
                }

                string actFile = string.Empty;
                if (fileCount > 0)
                {
                    actFile = file.Replace(".txt", "_" + fileCounter.ToString() + ".txt");
                }
                else
                {
                    actFile = file;
                }




                using (StreamWriter writer = new StreamWriter(actFile, false, System.Text.Encoding.Default))
                {
                    writer.Write(content);
                    content = string.Empty;
                    // Here the counter is increased inside the writer block, so after an export
                    // FileCounter is one more than the number of files written.
                    fileCounter++;
                }

                if (i == 0 && currentRecordIndex < recordCounter)
                {
                    ds = ServiceInterfaces.Company.GetCompanys(companySubject.Keyword, companySubject.StartDate, companySubject.EndDate, companySubject.Category, companySubject.Province, companySubject.City, companySubject.FromWeb, 100, page ,  ref recordCounter);
                }
            }
        }
        #endregion
		
		//trigger event
		protected void OnProgress(EventArgs e)
		{
			// Handlers run synchronously on the exporting thread; if no handler is attached,
			// nothing is raised.
			if(Progressing != null)
				Progressing(this,e);
		}
		
		//trigger event
		protected void OnFinished(EventArgs e)
		{
			// Raised once from Export after either export path returns or throws.
			if(Finished != null)
				Finished(this,e);
		}
    }
}
