namespace Talrevan.Business.Registe {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;

    /// <summary>
    /// Client proxy of the RegisteWebService endpoint.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="RegisteWebServiceSoap", Namespace="http://Talrevan/Business/WebServices/RegisteWebService/")]
    public class RegisteWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// This field must match the string in each SoapHeaderAttribute below; its value at call
        /// time is what gets sent.
        /// </summary>
        public AuthenticationHeader AuthenticationHeaderValue;

        public RegisteWebService() {
            // The default endpoint is on the local machine; set Url before calling any other host.
            this.Url = "http://localhost:9009/RegisteWebService.asmx";
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/RegisteWebService/GetValidateImage", RequestNamespace="http://Talrevan/Business/WebServices/RegisteWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/RegisteWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public byte[] GetValidateImage() {
            // A byte[] result travels as base64 text in the XML and is cast back from results[0].
            object[] results = this.Invoke("GetValidateImage", new object[] {});
            return ((byte[])(results[0]));
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/RegisteWebService/RegisteNewUser", RequestNamespace="http://Talrevan/Business/WebServices/RegisteWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/RegisteWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void RegisteNewUser(RegisterUserData users, string validateCode) {
            // Nothing is returned, so a server fault surfaces only as a SoapException.
            this.Invoke("RegisteNewUser", new object[] {users, validateCode});
        }
    }

    /// <summary>
    /// This type is separate from the Authentication proxy's AuthenticationHeader. It has the same
    /// fields but another namespace, so an instance of one cannot be assigned to the other proxy.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Talrevan/Business/WebServices/RegisteWebService/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://Talrevan/Business/WebServices/RegisteWebService/", IsNullable=false)]
    public class AuthenticationHeader : System.Web.Services.Protocols.SoapHeader {
        public string AuthenticationName;
        public string AuthenticationPassword;
        public string AuthenticationOrganizationCode;
        public string AuthenticationTicket;
    }

    /// <summary>
    /// The service's copy of the RegisterUserData schema.
    /// </summary>
    [Serializable]
    public class RegisterUserData : Talrevan.Business.Application.Entities.RegisterUserData {
    }
}
