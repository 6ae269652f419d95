/*
 * Loads pages of company records from the business service using public filter fields, and gives
 * the paging framework it derives from the current row's id, single-record loading and saving. The
 * base class calls GetData with a page index. GetData passes the filters, the page size and a
 * record counter by reference to the service, which fills the counter. Both query methods mark the
 * loaded rows unchanged. On any exception they show an error box and return an empty CompanyData
 * instead of throwing.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Talrevan.Business;
using Talrevan.Business.Application.Entities;
using Talrevan.Business.Security;

using Talrevan.Client.Pattern;

namespace Talrevan.Client.ApplicationBase.Business
{
    public class CompanySubject : PageableSubject
    {
        #region Methods

        /// <summary>
        /// Query filters passed to the service as they stand; each starts as an empty string and is
        /// read again on every call, so set them before the next page or full load.
        /// </summary>
        public string Keyword = string.Empty;
        public string FromWeb = string.Empty;
        public string Category = string.Empty;
        public string Province = string.Empty;
        public string City = string.Empty;
        public string StartDate = string.Empty;
        public string EndDate = string.Empty;

        protected override DataSet GetData(int currentPageIndex)
        {
            CompanyData companys = null;
            try
            {
                companys = Talrevan.Business.ServiceInterfaces.Company.GetCompanys(Keyword, StartDate, EndDate, Category, Province, City, FromWeb, m_pageSize, currentPageIndex, ref m_recordCounter);                 
                // AcceptChanges marks the fetched rows unchanged, so only edits made after loading
                // count as modifications.
                companys.AcceptChanges();
                return companys;
            }
            catch (Exception ex)
            {
                MessageBox.Show("数据查询出错,可能是数据量太大，请执行数据库性能优化后再重试！\r\n" + ex.Message, "异常", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return new CompanyData();
            }
        }

        public CompanyData GetAllCompany()
        {
            CompanyData companys = null;

            try
            {
                companys = Talrevan.Business.ServiceInterfaces.Company.GetAllCompany(Keyword, StartDate, EndDate, Category, Province, City, FromWeb);
                companys.AcceptChanges();
                return companys;
            }
            catch (Exception ex)
            {
                MessageBox.Show("数据查询出错,可能是数据量太大，请执行数据库性能优化后再重试！\r\n" + ex.Message, "异常", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return new CompanyData();
            }
        }

        #endregion Methods

        #region Properties

        public override Guid CurrentItemId
        {
            get
            {
                if (CurrentItem != null)
                {
                    // The current row must have a CompanyId column holding a Guid; with no current
                    // row the getter returns Guid.Empty.
                    return (Guid)CurrentItem["CompanyId"];
                }
                return Guid.Empty;
            }
        }

        public override DataView CurrentView
        {
            get
            {
                return base.CurrentView;
            }
            set
            {
                base.CurrentView = value;
            }
        }
        #endregion

        #region Methods 实现IDataLoader接口 
        protected override DataRow GetItemById(Guid id)
        {
            return null;
        }

        public override void InitializeData()
        {
        }

        public override DataSet LoadData(Guid id)
        {
            return ServiceInterfaces.Company.GetCompanyById(id);
        }

        public override void Save(DataSet ds)
        {
            // The cast throws InvalidCastException when ds is a plain DataSet rather than a
            // CompanyData.
            CompanyData info = (CompanyData)ds;

            ServiceInterfaces.Company.Update(info);
        }
        #endregion Implement IDataLoader Interface 
    }
}
