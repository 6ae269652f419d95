/*
 * Client-side SOAP calls to a company service: reading, searching, updating, merging and deleting
 * company records, plus reading and saving lookup tables and reading customization data. Every
 * operation comes as a blocking method and a Begin/End pair. The blocking method and Begin both
 * pass the operation name and an ordered argument array to the base class. The blocking method and
 * End both take the reply as an object array, whose first slot holds the return value and whose
 * later slots hold ref parameters. Each operation sends the shared AuthenticationHeaderValue as a
 * SOAP header, so that field should be set before the first call.
 */
namespace Talrevan.Business.Company {
    using System.Data;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    
    
    /// <summary>
    /// A single instance carries the endpoint URL and the authentication header for every operation
    /// below, so those settings apply to whichever thread calls through it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CompanyWebServiceSoap", Namespace="http://Talrevan/Business/WebServices/CompanyWebService/")]
    public class CompanyWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Every method with a SoapHeader attribute naming this field reads it when its request is
        /// built. Its type is the AuthenticationHeader declared in this namespace, not the
        /// communication client's type of the same name.
        /// </summary>
        public AuthenticationHeader AuthenticationHeaderValue;
        
        public CompanyWebService() {
            // This is only the default local endpoint; reassign Url before calling to target
            // another server.
            this.Url = "http://localhost:9009/CompanyWebService.asmx";
        }
        
        /// <summary>
        /// The GUID is serialized as a single element inside a DeleteCompanyById wrapper. No value
        /// comes back, so success is known only by the absence of an exception.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CompanyWebService/DeleteCompanyById", RequestNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteCompanyById(System.Guid companyId) {
            this.Invoke("DeleteCompanyById", new object[] {
                        companyId});
        }
        
        public System.IAsyncResult BeginDeleteCompanyById(System.Guid companyId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("DeleteCompanyById", new object[] {
                        companyId}, callback, asyncState);
        }
        
        /// <summary>
        /// This completes the delete started by BeginDeleteCompanyById and rethrows any fault from
        /// the server.
        /// </summary>
        public void EndDeleteCompanyById(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// The tableName string is passed through unchanged. The reply's first slot is cast to
        /// DataSet, so a null reply element yields null rather than an empty set.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CompanyWebService/GetLookUp", RequestNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetLookUp(string tableName) {
            object[] results = this.Invoke("GetLookUp", new object[] {
                        tableName});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginGetLookUp(string tableName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetLookUp", new object[] {
                        tableName}, callback, asyncState);
        }
        
        /// <summary>
        /// This takes the reply array produced for the matching BeginGetLookUp and applies the same
        /// DataSet cast.
        /// </summary>
        public System.Data.DataSet EndGetLookUp(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <summary>
        /// The reply's first slot is unboxed to bool, so the result is whatever truth value the
        /// service reports for that url.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CompanyWebService/CheckUrl", RequestNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool CheckUrl(string url) {
            object[] results = this.Invoke("CheckUrl", new object[] {
                        url});
            return ((bool)(results[0]));
        }
        
        public System.IAsyncResult BeginCheckUrl(string url, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("CheckUrl", new object[] {
                        url}, callback, asyncState);
        }
        
        /// <summary>
        /// This mirrors CheckUrl's unboxing of the first reply slot; it must receive the
        /// IAsyncResult from BeginCheckUrl.
        /// </summary>
        public bool EndCheckUrl(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <summary>
        /// The whole DataSet is serialized into the request, and a separate DataSet is deserialized
        /// from the reply. Callers who want the server's version of the data must use the returned
        /// set, because the argument object is not updated in place.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CompanyWebService/SaveLookUp", RequestNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet SaveLookUp(System.Data.DataSet data) {
            object[] results = this.Invoke("SaveLookUp", new object[] {
                        data});
            return ((System.Data.DataSet)(results[0]));
        }
        
        public System.IAsyncResult BeginSaveLookUp(System.Data.DataSet data, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SaveLookUp", new object[] {
                        data}, callback, asyncState);
        }
        
        /// <summary>
        /// This returns the DataSet the service sent back for the matching BeginSaveLookUp, not the
        /// one that was passed in.
        /// </summary>
        public System.Data.DataSet EndSaveLookUp(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Data.DataSet)(results[0]));
        }
        
        /// <summary>
        /// This has the same table-name argument as GetLookUp, but the reply is cast to
        /// CustomizeData instead of a DataSet.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CompanyWebService/GetCustomize", RequestNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CustomizeData GetCustomize(string tableName) {
            object[] results = this.Invoke("GetCustomize", new object[] {
                        tableName});
            return ((CustomizeData)(results[0]));
        }
        
        public System.IAsyncResult BeginGetCustomize(string tableName, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCustomize", new object[] {
                        tableName}, callback, asyncState);
        }
        
        public CustomizeData EndGetCustomize(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CustomizeData)(results[0]));
        }
        
        /// <summary>
        /// The CompanyData object is serialized into the request. Because the method returns void,
        /// any changes the service makes to it do not come back.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CompanyWebService/Update", RequestNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Update(CompanyData data) {
            this.Invoke("Update", new object[] {
                        data});
        }
        
        public System.IAsyncResult BeginUpdate(CompanyData data, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Update", new object[] {
                        data}, callback, asyncState);
        }
        
        /// <summary>
        /// This completes the update and rethrows a fault if the service rejected it.
        /// </summary>
        public void EndUpdate(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// This sends the same kind of CompanyData as Update but also unboxes an int from the first
        /// reply slot, so callers get a count or code back that Update does not provide.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CompanyWebService/Merge", RequestNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int Merge(CompanyData data) {
            object[] results = this.Invoke("Merge", new object[] {
                        data});
            return ((int)(results[0]));
        }
        
        public System.IAsyncResult BeginMerge(CompanyData data, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("Merge", new object[] {
                        data}, callback, asyncState);
        }
        
        /// <summary>
        /// This returns the int from the first slot of the reply to the matching BeginMerge.
        /// </summary>
        public int EndMerge(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <summary>
        /// The ten arguments are sent in parameter order, including the current value of
        /// recordCounter, and the service's new value replaces it afterwards. For example, calling
        /// with pageSize 20, currentPageIndex 3 and recordCounter 0: if the reply holds a
        /// CompanyData and 57, the CompanyData is returned and recordCounter becomes 57. The filter
        /// values are strings, including StartDate and EndDate, so their format is whatever the
        /// service expects.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CompanyWebService/GetCompanys", RequestNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CompanyData GetCompanys(string Keyword, string StartDate, string EndDate, string Category, string Province, string City, string FromWeb, int pageSize, int currentPageIndex, ref int recordCounter) {
            object[] results = this.Invoke("GetCompanys", new object[] {
                        Keyword,
                        StartDate,
                        EndDate,
                        Category,
                        Province,
                        City,
                        FromWeb,
                        pageSize,
                        currentPageIndex,
                        recordCounter});
            // Slot 1 is the ref parameter's returned value. It must be read from the reply,
            // because the argument array only carried a copy of the int.
            recordCounter = ((int)(results[1]));
            return ((CompanyData)(results[0]));
        }
        
        /// <summary>
        /// The async form cannot take a ref parameter, so recordCounter is passed by value here and
        /// the updated count is delivered by EndGetCompanys.
        /// </summary>
        public System.IAsyncResult BeginGetCompanys(string Keyword, string StartDate, string EndDate, string Category, string Province, string City, string FromWeb, int pageSize, int currentPageIndex, int recordCounter, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCompanys", new object[] {
                        Keyword,
                        StartDate,
                        EndDate,
                        Category,
                        Province,
                        City,
                        FromWeb,
                        pageSize,
                        currentPageIndex,
                        recordCounter}, callback, asyncState);
        }
        
        /// <summary>
        /// The out parameter receives the count from reply slot 1, and the method returns the
        /// CompanyData from slot 0, matching the blocking GetCompanys.
        /// </summary>
        public CompanyData EndGetCompanys(System.IAsyncResult asyncResult, out int recordCounter) {
            object[] results = this.EndInvoke(asyncResult);
            recordCounter = ((int)(results[1]));
            return ((CompanyData)(results[0]));
        }
        
        /// <summary>
        /// This takes the same seven filters as GetCompanys but no paging arguments or count. The
        /// reply holds a single CompanyData, built from results[0].
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CompanyWebService/GetAllCompany", RequestNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CompanyData GetAllCompany(string Keyword, string StartDate, string EndDate, string Category, string Province, string City, string FromWeb) {
            object[] results = this.Invoke("GetAllCompany", new object[] {
                        Keyword,
                        StartDate,
                        EndDate,
                        Category,
                        Province,
                        City,
                        FromWeb});
            return ((CompanyData)(results[0]));
        }
        
        /// <summary>
        /// The filter order in this array must match the blocking GetAllCompany so the wrapped
        /// request elements line up.
        /// </summary>
        public System.IAsyncResult BeginGetAllCompany(string Keyword, string StartDate, string EndDate, string Category, string Province, string City, string FromWeb, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllCompany", new object[] {
                        Keyword,
                        StartDate,
                        EndDate,
                        Category,
                        Province,
                        City,
                        FromWeb}, callback, asyncState);
        }
        
        public CompanyData EndGetAllCompany(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CompanyData)(results[0]));
        }
        
        /// <summary>
        /// The company is looked up by GUID, and the reply's first slot is cast to CompanyData. A
        /// null reply element therefore comes back as null.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CompanyWebService/GetCompanyById", RequestNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CompanyData GetCompanyById(System.Guid companyId) {
            object[] results = this.Invoke("GetCompanyById", new object[] {
                        companyId});
            return ((CompanyData)(results[0]));
        }
        
        public System.IAsyncResult BeginGetCompanyById(System.Guid companyId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCompanyById", new object[] {
                        companyId}, callback, asyncState);
        }
        
        public CompanyData EndGetCompanyById(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CompanyData)(results[0]));
        }
        
        /// <summary>
        /// This takes a url string where GetCompanyById takes a GUID, with the same CompanyData
        /// cast on the reply.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CompanyWebService/GetCompanyByUrl", RequestNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CompanyWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CompanyData GetCompanyByUrl(string url) {
            object[] results = this.Invoke("GetCompanyByUrl", new object[] {
                        url});
            return ((CompanyData)(results[0]));
        }
        
        public System.IAsyncResult BeginGetCompanyByUrl(string url, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCompanyByUrl", new object[] {
                        url}, callback, asyncState);
        }
        
        /// <summary>
        /// This returns the CompanyData from the reply to the matching BeginGetCompanyByUrl.
        /// </summary>
        public CompanyData EndGetCompanyByUrl(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CompanyData)(results[0]));
        }
    }

    /// <summary>
    /// Each public field is serialized as a child element of the header, in the company service's
    /// namespace. That namespace is the only thing separating this type from the communication
    /// client's header.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Talrevan/Business/WebServices/CompanyWebService/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://Talrevan/Business/WebServices/CompanyWebService/", IsNullable=false)]
    public class AuthenticationHeader : System.Web.Services.Protocols.SoapHeader {
        /// <summary>
        /// The four strings are sent as they are assigned; this class does not check or fill them
        /// in.
        /// </summary>
        public string AuthenticationName;
        public string AuthenticationPassword;
        public string AuthenticationOrganizationCode;
        public string AuthenticationTicket;
    }
}
