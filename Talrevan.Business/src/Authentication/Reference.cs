namespace Talrevan.Business.Authentication {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;

    /// <summary>
    /// Client proxy of the AuthenticationWebService endpoint.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AuthenticationWebServiceSoap", Namespace="http://Talrevan/Business/WebServices/AuthenticationWebService/")]
    public class AuthenticationWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Each SoapHeaderAttribute names this field as a string, which must match it exactly.
        /// Whatever the field holds at call time is what gets sent.
        /// </summary>
        public AuthenticationHeader AuthenticationHeaderValue;

        public AuthenticationWebService() {
            // The default endpoint is on the local machine; assign Url before the first call to
            // reach any other host.
            this.Url = "http://localhost:9009/AuthenticationWebService.asmx";
        }

        /// <summary>
        /// The action URI is the service namespace plus the method name. Literal and Wrapped put
        /// the parameters inside an element named after the method, so parameter names are part of
        /// the contract.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/AuthenticationWebService/GetCompanyByUrl", RequestNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CompanyData GetCompanyByUrl(string url) {
            // Invoke finds this method's SOAP metadata by the name string, which must equal the C#
            // method name. results[0] holds the return value.
            object[] results = this.Invoke("GetCompanyByUrl", new object[] {url});
            // The proxy's CompanyData derives from the entities type, so the result can go
            // wherever that type is expected.
            return ((CompanyData)(results[0]));
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/AuthenticationWebService/GetIndustrys", RequestNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public IndustryData GetIndustrys(string parentId, int depth) {
            // parentId is a string and depth an int, matching the Id and Depth columns of
            // IndustryData.
            object[] results = this.Invoke("GetIndustrys", new object[] {parentId, depth});
            return ((IndustryData)(results[0]));
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/AuthenticationWebService/GetCompanys", RequestNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CompanyData GetCompanys(string queryString, ref int recordCount) {
            // recordCount travels both ways. It is sent as an argument, and the reply's value
            // comes back in results[1], after the return value in results[0].
            object[] results = this.Invoke("GetCompanys", new object[] {queryString, recordCount});
            recordCount = ((int)(results[1]));
            return ((CompanyData)(results[0]));
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/AuthenticationWebService/GetAuthenticationDataByName", RequestNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AuthenticationData GetAuthenticationDataByName(string userName, string organizationCode) {
            object[] results = this.Invoke("GetAuthenticationDataByName", new object[] {userName, organizationCode});
            return ((AuthenticationData)(results[0]));
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/AuthenticationWebService/ChangePassword", RequestNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool ChangePassword(string password) {
            object[] results = this.Invoke("ChangePassword", new object[] {password});
            return ((bool)(results[0]));
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/AuthenticationWebService/UpdateSignInCounter", RequestNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateSignInCounter() {
            // Nothing is returned, but a SOAP fault from the server still surfaces here as a
            // SoapException.
            this.Invoke("UpdateSignInCounter", new object[] {});
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/AuthenticationWebService/Activate", RequestNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void Activate(string userName, string newPassword, string activateCode) {
            // The header is sent here too, although the server handles Activate, GetActivateStatus
            // and AuthenticateUser through Anonymous.
            this.Invoke("Activate", new object[] {userName, newPassword, activateCode});
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/AuthenticationWebService/GetActivateStatus", RequestNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetActivateStatus(string userName) {
            object[] results = this.Invoke("GetActivateStatus", new object[] {userName});
            return ((bool)(results[0]));
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/AuthenticationWebService/AuthenticateUser", RequestNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AuthenticationData AuthenticateUser(string userName, string password, string organizationCode) {
            object[] results = this.Invoke("AuthenticateUser", new object[] {userName, password, organizationCode});
            return ((AuthenticationData)(results[0]));
        }
    }

    /// <summary>
    /// The header is matched by element name and namespace. The class name supplies the element
    /// name, and the namespace must equal the service's.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Talrevan/Business/WebServices/AuthenticationWebService/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://Talrevan/Business/WebServices/AuthenticationWebService/", IsNullable=false)]
    public class AuthenticationHeader : System.Web.Services.Protocols.SoapHeader {
        /// <summary>
        /// Field names become element names inside the header, so renaming one means the server no
        /// longer reads that value.
        /// </summary>
        public string AuthenticationName;
        public string AuthenticationPassword;
        public string AuthenticationOrganizationCode;
        public string AuthenticationTicket;
    }

    /// <summary>
    /// The service's copy of the CompanyData schema.
    /// </summary>
    [Serializable]
    public class CompanyData : Talrevan.Business.Application.Entities.CompanyData {
    }

    /// <summary>
    /// The service's copy of the IndustryData schema.
    /// </summary>
    [Serializable]
    public class IndustryData : Talrevan.Business.Application.Entities.IndustryData {
    }

    /// <summary>
    /// The service's copy of the AuthenticationData schema.
    /// </summary>
    [Serializable]
    public class AuthenticationData : Talrevan.Business.Configuration.Entities.AuthenticationData {
    }
}
