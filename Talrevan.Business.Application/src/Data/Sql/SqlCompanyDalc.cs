/*
 * Reads and writes company records and lookup tables in SQL Server. Most methods fetch a named
 * statement from XMLSqlHelper, fill its parameters, copy them into an array and run it through the
 * base class's ExecuteNonQuery, ExecuteScalar or ExecuteDataSet, which load results into typed
 * data sets by table name. The search methods instead build SQL text from filters and pass it to
 * the sp_PageShow statement for paging, then read the total row count back from a parameter.
 * GetCompanyByUrl and one GetCompanys overload bypass the base class and connect through SqlHelper
 * with the RemoteSql connection string.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using Talrevan.Business.Application.Data;
using Talrevan.Server.Data;
using Talrevan.Server.Data.Sql;
using Talrevan.Business.Application.Entities;
using Microsoft.ApplicationBlocks.Data;
using System.Configuration;
using Talrevan.Business.Application.Exceptions;
using System.Web;

namespace Talrevan.Business.Application.Data.Sql
{
	public class SqlCompanyDalc:SqlDataAccessLogicComponent,ICompanyDalc{
		public void DeleteCompanyById(System.Guid companyId) {
 XMLSqlStatement xmlSqlStatement = XMLSqlHelper.Instance.GetStatementById("DeleteCompanyById");
 SqlParameterCollection parameters = xmlSqlStatement.Parameters.GetValuedParameters(null);
			parameters["@CompanyId"].Value = companyId;

SqlParameter[] paramArray = new SqlParameter[parameters.Count];
parameters.CopyTo(paramArray, 0);
// Clearing detaches the SqlParameter objects, because ADO.NET lets a parameter belong to only one
// SqlParameterCollection at a time and the command built from paramArray must add them again. The
// same copy-then-clear step recurs in the methods below.
parameters.Clear();

 	this.ExecuteNonQuery(xmlSqlStatement.CommandType, xmlSqlStatement.CommandText, paramArray);
}
		/// <summary>
		/// Returns true only when the scalar converts to the integer 1. A count of 2 or a
		/// non-numeric value gives false, and so does a null result, whose ToString call throws and
		/// is caught.
		/// </summary>
		public bool CheckUrl(string url) {
 XMLSqlStatement xmlSqlStatement = XMLSqlHelper.Instance.GetStatementById("CheckUrl");
 SqlParameterCollection parameters = xmlSqlStatement.Parameters.GetValuedParameters(null);
			parameters["@Url"].Value = url;

SqlParameter[] paramArray = new SqlParameter[parameters.Count];
parameters.CopyTo(paramArray, 0);
parameters.Clear();

object result= base.ExecuteScalar(xmlSqlStatement.CommandType, xmlSqlStatement.CommandText, paramArray) ;
try
{
    if (int.Parse(result.ToString())==1)
        return true ;
    return false ;
}
catch
{
    return false ;
}
}

        /// <summary>
        /// The table name is derived from the requested one: non-word characters are stripped, one
        /// trailing s in either case is dropped, and the result with a c_ prefix replaces every
        /// "Table" in the statement text. For example, "Products" reads from c_Product. The
        /// data-set table keeps the name "Products" because includingTables is captured before
        /// stripping.
        /// </summary>
        public CustomizeData GetCustomize(string tableName)
        {
            string[] includingTables = { tableName };
            CustomizeData dataToLoad = new CustomizeData();
            XMLSqlStatement xmlSqlStatement = XMLSqlHelper.Instance.GetStatementById("GetCustomize");

            tableName = Regex.Replace(tableName, @"\W", "");
            if ( tableName.ToLower().EndsWith("s"))
            tableName = tableName.Substring(0,tableName.Length-1);
            
            return this.ExecuteDataSet(dataToLoad, includingTables, xmlSqlStatement.CommandType, xmlSqlStatement.CommandText.Replace("Table","c_"+tableName), null) as CustomizeData;
        }

        /// <summary>
        /// Derives the name as GetCustomize does but with a d_ prefix, so "Industrys" queries
        /// d_Industry. The first returned table is then renamed back to the name the caller passed.
        /// </summary>
        public System.Data.DataSet GetLookUp(string tableName)
        {
            string[] includingTables = { tableName };
            DataSet dataToLoad = new System.Data.DataSet ();
            XMLSqlStatement xmlSqlStatement = XMLSqlHelper.Instance.GetStatementById("GetLookUp");
            
            tableName = Regex.Replace(tableName, @"\W", "");
            if ( tableName.ToLower().EndsWith("s"))
            tableName = tableName.Substring(0,tableName.Length-1);
            
            DataSet ds=this.ExecuteDataSet(dataToLoad, includingTables, xmlSqlStatement.CommandType, xmlSqlStatement.CommandText.Replace("Table","d_"+tableName), null) ;
            ds.Tables[0].TableName =includingTables[0] ;
            return ds; 
        }
				public System.Data.DataSet SaveLookUp(System.Data.DataSet ds) {
// Here the prefix is added before trimming and non-word characters are kept, so a table named
// "Industrys" becomes d_Industry.
string tableName ="d_"+ ds.Tables[0].TableName ;
            if ( tableName.ToLower().EndsWith("s"))
                tableName = tableName.Substring(0,tableName.Length-1);

XMLSqlStatement xmlSqlStatement = XMLSqlHelper.Instance.GetStatementById("Synchronize_LookUps");
SqlParameterCollection parameters = xmlSqlStatement.Parameters.GetSqlParameters();
parameters["@TableName"].Value = tableName;

SqlParameter[] paramArray = new SqlParameter[parameters.Count];
parameters.CopyTo(paramArray, 0);
parameters.Clear();

Talrevan.Server.Data.SynchronizationFlags flags = SynchronizationFlags.Update|SynchronizationFlags.Delete|SynchronizationFlags.Insert ;
Talrevan.Server.Data.SynchronizationContext ctx= CreateContext("LookUps", ds, CommandType.StoredProcedure, paramArray, 1, flags) ;
this.SynchronizeDataSet(ctx);
return GetLookUp(ds.Tables[0].TableName);
}
        /// <summary>
        /// The result is loaded under the name Companys, which maps its rows onto the typed
        /// Companys table of CompanyData.
        /// </summary>
        public CompanyData GetCompanyById(System.Guid companyId)
        {
            CompanyData dataToLoad = new CompanyData();
            XMLSqlStatement xmlSqlStatement = XMLSqlHelper.Instance.GetStatementById("GetCompanyById");
            SqlParameterCollection parameters = xmlSqlStatement.Parameters.GetValuedParameters(null);
			parameters["@CompanyId"].Value = companyId;

			SqlParameter[] paramArray = new SqlParameter[parameters.Count];
			parameters.CopyTo(paramArray, 0);
			parameters.Clear();

			string[] includingTables = {"Companys"};

			return this.ExecuteDataSet(dataToLoad, includingTables, xmlSqlStatement.CommandType, xmlSqlStatement.CommandText, paramArray) as CompanyData;
		}

        /// <summary>
        /// parentId must be non-null because its Length is read. An empty parentId drops the parent
        /// filter, and a depth of zero or less drops the depth filter. The "where 1=1" base lets
        /// every optional condition start with "and". For example, ("", 2) gives "select * from
        /// industry where 1=1  and depth=2 order by industry".
        /// </summary>
        public IndustryData GetIndustrys(string parentId,int depth)
        {
            IndustryData dataToLoad = new IndustryData();
            string sql = "select * from industry where 1=1 ";
            SqlParameter[] paramArray = null;
            if (parentId.Length > 0)
            {
                sql += " and parentId=@ParentId";
                paramArray = new SqlParameter[] { new SqlParameter("@ParentId", parentId) };
            }
            if (depth>0)
                sql +=" and depth="+depth.ToString () ;
            sql += " order by industry" ;
            string[] includingTables = { "Industrys" };
            return ExecuteDataSet(dataToLoad, includingTables, CommandType.Text, sql, paramArray) as IndustryData;
        }
		/// <summary>
		/// Runs on the RemoteSql connection and renames the first result table to Companys so Merge
		/// maps its rows into the typed table. Only the first row gets its CreationTime and
		/// LastModificationTime set to local time, and these values exist only in the returned
		/// data.
		/// </summary>
		public CompanyData GetCompanyByUrl(string url) {
			CompanyData dataToLoad = new CompanyData();
            XMLSqlStatement xmlSqlStatement = XMLSqlHelper.Instance.GetStatementById("GetCompanyByUrl");
            SqlParameterCollection parameters = xmlSqlStatement.Parameters.GetValuedParameters(null);
			parameters["@Url"].Value = url;

			SqlParameter[] paramArray = new SqlParameter[parameters.Count];
			parameters.CopyTo(paramArray, 0);
			parameters.Clear();
            System.Data.DataSet ds = SqlHelper.ExecuteDataset(ConfigurationSettings.AppSettings["RemoteSql"], xmlSqlStatement.CommandType, xmlSqlStatement.CommandText, paramArray);
            ds.Tables[0].TableName = "Companys"; 
            dataToLoad.Merge(ds);
            if (dataToLoad.Companys.Rows.Count > 0)
            {
                dataToLoad.Companys[0].CreationTime = DateTime.Now;
                dataToLoad.Companys[0].LastModificationTime = DateTime.Now;
            }
            return dataToLoad;
		}
        protected NameValueCollection ParseQueryString(string queryString)
        {
            NameValueCollection parameters = new NameValueCollection();
            if (queryString.Length > 0)
            {
                // Every item must contain "="; an item such as "a" gives a one-element split and
                // throws IndexOutOfRange. An empty item (the panels' "&PageIndex=0" with no other
                // condition) is skipped. Values are not URL-decoded, and any text after a second
                // "=" is dropped.
                string[] items = queryString.Split('&');
                foreach (string item in items)
                {
                    if (item.Length == 0) continue;
                    string[] nameValue = item.Split('=');
                    string name = nameValue[0].Trim();
                    string value = nameValue[1].Trim();
                    parameters.Add(name, value);
                }
            }

            return parameters;
        }

        /// <summary>
        /// Turns free text into a full-text predicate. For example, "a or (b c" becomes
        /// "contains(*,'a') or ( contains(*,'b') and contains(*,'c'))". Unmatched ")" tokens are
        /// skipped and open groups are closed at the end.
        /// </summary>
        private string ProcessKeyword(string keywords)
        {
            // Quotes are removed before tokenizing, so "don't" stays one token, "dont", instead of
            // splitting into "don" and "t".
            keywords = keywords.Replace("'", "");
            string regexPattern = @"\w+|[()]";
            Regex re = new Regex(regexPattern, RegexOptions.IgnoreCase);
            MatchCollection matches = re.Matches(keywords);
            System.Text.StringBuilder result = new System.Text.StringBuilder();
            int depth = 0;
            foreach (Match match in matches)
            {
                string keyword = match.Value;
                if (keyword == "(")
                {
                    depth++;
                }
                else if (keyword == ")")
                {
                    // An unmatched ")" is dropped before any separator is appended, so it leaves
                    // nothing in the output.
                    if (depth == 0)
                        continue;
                    depth--;
                }
                else if (keyword.ToLower() != "or" &&
                    keyword.ToLower() != "and")
                {
                    // Words other than and/or are wrapped individually.
                    keyword = "contains(*,'" + keyword + "')";
                }
                // A term or group right after a term or group is joined to it by "and".
                if (result.Length > 0)
                    result.Append(result[result.Length - 1] == ')' && (keyword == "(" || keyword.StartsWith("contains(")) ? " and " : " ");
                result.Append(keyword);
            }
            while (depth > 0)
            {
                result.Append(')');
                depth--;
            }

            return result.ToString();
        }

        /// <summary>
        /// Doubles each single quote, which is how T-SQL writes a quote inside a quoted literal, so
        /// "O'Neil" becomes "O''Neil".
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            if (value == null)
                return null;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Builds a filtered t_company query from an ampersand-separated query string, returns one
        /// page of it and sets recordCount to the total count from sp_PageShow. A filter applies
        /// only when its key is present with a non-empty value. NameValueCollection matches keys
        /// case-insensitively, and a repeated key yields its values joined by commas, so
        /// "City=a&amp;City=b" filters on "a,b".
        /// </summary>
        public CompanyData GetCompanys(string queryString,ref int recordCount)
        {
            NameValueCollection parameters = ParseQueryString(queryString);

            CompanyData dataToLoad = new CompanyData();
            string sql = "select  * from t_company where 1=1 ";

            if (parameters["FullName"] != null && parameters["FullName"].Length > 0)
                sql+=" and contains(fullname,'"+ EscapeSqlLiteral(parameters["FullName"])+"')" ;
                
            if (parameters["Keyword"] != null && parameters["Keyword"].Length > 0)
                sql += " and " + ProcessKeyword(parameters["Keyword"]);

            if (parameters["IndustryType"] != null && parameters["IndustryType"].Length > 0)
                sql += " and (contains(IndustryType,'" + EscapeSqlLiteral(parameters["IndustryType"]) + "'))";

            if (parameters["industrytype1"] != null && parameters["industrytype1"].Length > 0)
                sql += " and (contains(industrytype1,'" + EscapeSqlLiteral(parameters["industrytype1"]) + "'))";
            if (parameters["industrytype2"] != null && parameters["industrytype2"].Length > 0)
                sql += " and (contains(industrytype2,'" + EscapeSqlLiteral(parameters["industrytype2"]) + "'))";

            if (parameters["BusinessScope"] != null && parameters["BusinessScope"].Length > 0)
                sql += " and (contains(BusinessScope,'" + EscapeSqlLiteral(parameters["BusinessScope"]) + "'))";

            if (parameters["Person"] != null && parameters["Person"].Length > 0)
                sql += " and contains(Person,'" + EscapeSqlLiteral(parameters["Person"]) + "')";

            if (parameters["Province"] != null && parameters["Province"].Length > 0)
                sql += " and (province='" + EscapeSqlLiteral(parameters["Province"]) + "')";

            if (parameters["City"] != null && parameters["City"].Length > 0)
                sql += " and (City='" + EscapeSqlLiteral(parameters["City"]) + "')";

            if (parameters["FromWeb"] != null && parameters["FromWeb"].Length > 0)
                sql += " and FromWeb='" + EscapeSqlLiteral(parameters["FromWeb"]) + "'";

            
            if (parameters["BusinessType"] != null && parameters["BusinessType"].Length > 0)
                sql += " and (contains(BusinessType,'" + EscapeSqlLiteral(parameters["BusinessType"]) + "'))";

            if (parameters["EmployeeNumber"] != null && parameters["EmployeeNumber"].Length > 0)
                sql += " and (EmployeeNumber = '" + EscapeSqlLiteral(parameters["EmployeeNumber"]) + "')";

            int days;
            // Days is applied only when it parses as an integer; non-numeric text is ignored
            // rather than rejected.
            if (parameters["Days"] != null && parameters["Days"].Length > 0 && int.TryParse(parameters["Days"], out days))
                sql += " and (Datediff(dy,creationtime,getdate())< = "+days.ToString()+")";

            // For the Is* flags, any non-empty value turns the filter on, including "0". The email
            // check requires more than five characters.
            if (parameters["IsPhone"] != null && parameters["IsPhone"].Length > 0)
                sql += " and len(Phone)>0";
            if (parameters["IsFax"] != null && parameters["IsFax"].Length > 0)
                sql += " and len(Fax)>0";
            if (parameters["IsPerson"] != null && parameters["IsPerson"].Length > 0)
                sql += " and len(Person)>0";
            if (parameters["IsEmailAddress"] != null && parameters["IsEmailAddress"].Length > 0)
                sql += " and len(EmailAddress)>5";
            if (parameters["IsMobilePhone"] != null && parameters["IsMobilePhone"].Length > 0)
                sql += " and len(MobilePhone)>0";
            if (parameters["IsWeb"] != null && parameters["IsWeb"].Length > 0)
                sql += " and len(Web)>0";
            if (parameters["IsArtificialPerson"] != null && parameters["IsArtificialPerson"].Length > 0)
                sql += " and len(ArtificialPerson)>0";

            // PageIndex is zero-based and required: when it is missing, int.Parse(null) throws
            // ArgumentNullException, and non-numeric text throws FormatException.
            int pageIndex = int.Parse(parameters["PageIndex"]);
            int pageSize = int.Parse(ConfigurationSettings.AppSettings["SqlCompanyDalc.GetCompanys.PageSize"]);
            // Trial users cannot page past row 1000. With a page size of 20, index 49 ends at row
            // 1000 and passes, while index 50 ends at 1020 and throws. HttpContext.Current must be
            // set for this check.
            if (HttpContext.Current.User.IsInRole("Trial") && (pageIndex + 1) * pageSize > 1000)
                throw new RecordExceedLimiteException("体验版用户每个条件最多只能采集1000条数据，要想采集更多数据，请申请为正式版用户！");
            string[] includingTables = { "Companys" };

            XMLSqlStatement xmlSqlStatement = XMLSqlHelper.Instance.GetStatementById("sp_PageShow");
            SqlParameterCollection	pageParameters = xmlSqlStatement.Parameters.GetValuedParameters(null);
            pageParameters["@Sql"].Value=sql;
            pageParameters["@PageIndex"].Value=pageIndex + 1;
            pageParameters["@PageSize"].Value=pageSize;
            pageParameters["@RecordCounter"].Value=0 ;

            SqlParameter[] paramArray = new SqlParameter[pageParameters.Count];
            pageParameters.CopyTo(paramArray, 0);
            pageParameters.Clear();
            System.Data.DataSet ds = SqlHelper.ExecuteDataset(ConfigurationSettings.AppSettings["RemoteSql"], xmlSqlStatement.CommandType, xmlSqlStatement.CommandText, paramArray);
            // The first result table is discarded, and the next one is renamed Companys so Merge
            // places the page rows into the typed table.
            ds.Tables.Remove(ds.Tables[0]);
            ds.Tables[0].TableName = "Companys";
            dataToLoad.Merge(ds);
            // The count is read by position, so @RecordCounter must be the fourth parameter of
            // sp_PageShow, and the cast needs an int value.
            recordCount=(int)paramArray[3].Value ;
            return dataToLoad;
        }
        /// <summary>
        /// Every string argument must be non-null, because each one is bound as a parameter and its
        /// Length is read below.
        /// </summary>
        public CompanyData GetAllCompany(string Keyword,string StartDate,string EndDate,string Category,string Province,string City,string FromWeb)
        {
            CompanyData dataToLoad = new CompanyData();
            XMLSqlStatement xmlSqlStatement = XMLSqlHelper.Instance.GetStatementById("GetAllCompany");
            SqlParameterCollection parameters = xmlSqlStatement.Parameters.GetValuedParameters(null);
            parameters["@Keyword"].Value = Keyword;			
            parameters["@EndData"].Value=EndDate;
            parameters["@StartDate"].Value=StartDate ;
            parameters["@Category"].Value=Category ;			
            parameters["@Province"].Value=Province;
            parameters["@City"].Value=City ;
            parameters["@FromWeb"].Value=FromWeb ;
            SqlParameter[] paramArray = new SqlParameter[parameters.Count];
			parameters.CopyTo(paramArray, 0);
			parameters.Clear();
			string[] includingTables = {"Companys"};
			string sql=xmlSqlStatement.CommandText ;
            if (Category.Length > 0)
                sql += " and Category=@Category "  ;
            if (Province.Length >0)
                sql += " and Province = @Province";
            if (City.Length >0)
                sql += " and City = @City";
            string strWebID=string.Empty;
            if (FromWeb.Length > 0)
            {
                strWebID = FromWeb.Replace("http://", "");
                sql += " and FromWeb = @FromWeb";
            }
            if (Keyword.Length>0)
                sql += " and (FullName like '%'+@Keyword+'%' or Person like '%'+@Keyword+'%' or Address like '%'+@Keyword+'%') " ;
            if (StartDate.Length >0)
                sql += " and DateDiff(ss,@StartDate,creationtime)>=0"  ;
            if (StartDate.Length >0)
                sql += " and DateDiff(ss,@EndDate,creationtime)<=0" ;
            sql += " order by CreationTime desc";
			return this.ExecuteDataSet(dataToLoad, includingTables, xmlSqlStatement.CommandType, xmlSqlStatement.CommandText, paramArray) as CompanyData;
        }

        /// <summary>
        /// Queries v_Company rows with isDeleted=0, applies each filter whose argument is
        /// non-empty, and pages the result through sp_PageShow using the caller's zero-based
        /// currentPageIndex. All string arguments must be non-null. Keyword matches a substring of
        /// any of five columns. Both date bounds are inclusive to the second, so a row created
        /// exactly at StartDate or EndDate is kept.
        /// </summary>
        public CompanyData GetCompanys(string Keyword, string StartDate, string EndDate, string Category, string Province, string City, string FromWeb,int pageSize,int currentPageIndex,ref int recordCounter)
        {
            string sql = " Select   * from v_Company where isDeleted=0  ";
            if (Keyword.Length > 0)
                sql += " and (FullName like '%" + EscapeSqlLiteral(Keyword) + "%' or Person like '%" + EscapeSqlLiteral(Keyword)
                    + "%' or Address like  '%" + EscapeSqlLiteral(Keyword) + "%' or IndustryType like '%" + EscapeSqlLiteral(Keyword)
                    + "%'  or BusinessScope like '%" + EscapeSqlLiteral(Keyword) + "%') " ;
            
            if (FromWeb.Length > 0)
                sql += " and FromWeb='" + EscapeSqlLiteral(FromWeb.Replace("http://", "")) + "'";
            if (Province.Length > 0)
                sql += " and Province = '" + EscapeSqlLiteral(Province) + "'";
            if (City.Length > 0)
                sql += " and City = '" + EscapeSqlLiteral(City) + "'";

            if (StartDate.Length > 0)
                sql += " and Datediff(ss,'" + EscapeSqlLiteral(StartDate) + "',creationtime)>=0 "  ;
            if (EndDate.Length > 0)
                sql += " and datediff(ss,creationtime,'" + EscapeSqlLiteral(EndDate) + "')>=0";
            sql += " order by creationtime desc";

            CompanyData dataToLoad = new CompanyData();
            string[] includingTables = { "Companys" };

            XMLSqlStatement xmlSqlStatement = XMLSqlHelper.Instance.GetStatementById("sp_PageShow");
            SqlParameterCollection parameters = xmlSqlStatement.Parameters.GetValuedParameters(null);
            parameters["@Sql"].Value = sql;
            parameters["@PageIndex"].Value = currentPageIndex + 1;
            parameters["@PageSize"].Value = pageSize;
            parameters["@RecordCounter"].Value = 0;
            SqlParameter[] paramArray = new SqlParameter[parameters.Count];
            parameters.CopyTo(paramArray, 0);
            parameters.Clear();
            // After loading, the table filled as Companys is removed, and whichever table is then
            // first takes the Companys name. The count is again read from the fourth parameter.
            this.ExecuteDataSet(dataToLoad, includingTables, xmlSqlStatement.CommandType, xmlSqlStatement.CommandText, paramArray);
            dataToLoad.Tables.Remove("Companys");
            dataToLoad.Tables[0].TableName = "Companys";
            recordCounter = (int)paramArray[3].Value;

            return dataToLoad;

        }
		/// <summary>
		/// Fills the Merge statement's parameters from data and returns the last parameter's value
		/// after execution. That parameter must come back holding an int, or the cast throws.
		/// </summary>
		public int Merge(CompanyData data) {
 XMLSqlStatement xmlSqlStatement = XMLSqlHelper.Instance.GetStatementById("Merge");
 SqlParameterCollection parameters = xmlSqlStatement.Parameters.GetValuedParameters(data);

SqlParameter[] paramArray = new SqlParameter[parameters.Count];
parameters.CopyTo(paramArray, 0);
parameters.Clear();

this.ExecuteNonQuery(xmlSqlStatement.CommandType, xmlSqlStatement.CommandText, paramArray);
return (int)paramArray[paramArray.Length-1].Value;
}
		/// <summary>
		/// Passes the data's values to Synchronize_Companys in one non-query call. Unlike
		/// SaveLookUp, it does not use SynchronizeDataSet and returns nothing.
		/// </summary>
		public void Update(CompanyData data) {
 XMLSqlStatement xmlSqlStatement = XMLSqlHelper.Instance.GetStatementById("Synchronize_Companys");
 SqlParameterCollection parameters = xmlSqlStatement.Parameters.GetValuedParameters(data);

SqlParameter[] paramArray = new SqlParameter[parameters.Count];
parameters.CopyTo(paramArray, 0);
parameters.Clear();

this.ExecuteNonQuery(xmlSqlStatement.CommandType, xmlSqlStatement.CommandText, paramArray);
}
}
}
