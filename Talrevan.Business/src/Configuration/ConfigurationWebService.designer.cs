namespace Talrevan.Business.Configuration {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ConfigurationWebServiceSoap", Namespace="http://Talrevan/Business/WebServices/ConfigurationWebService/")]
    public class ConfigurationWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        public AuthenticationHeader AuthenticationHeaderValue;
        
        /// <remarks/>
        public ConfigurationWebService() {
            this.Url = "http://localhost:9009/ConfigurationWebService.asmx";
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/ConfigurationWebService/GetConfigurationByTargetWebId", RequestNamespace="http://Talrevan/Business/WebServices/ConfigurationWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/ConfigurationWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetConfigurationByTargetWebId(System.Guid id) {
            object[] results = this.Invoke("GetConfigurationByTargetWebId", new object[] {
                        id});
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetConfigurationByTargetWebId(System.Guid id, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetConfigurationByTargetWebId", new object[] {
                        id}, callback, asyncState);
        }
        
        /// <remarks/>
        public System.Xml.XmlNode EndGetConfigurationByTargetWebId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.Xml.XmlNode)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/ConfigurationWebService/GetCurrentTime", RequestNamespace="http://Talrevan/Business/WebServices/ConfigurationWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/ConfigurationWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.DateTime GetCurrentTime() {
            object[] results = this.Invoke("GetCurrentTime", new object[0]);
            return ((System.DateTime)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetCurrentTime(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetCurrentTime", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public System.DateTime EndGetCurrentTime(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((System.DateTime)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/ConfigurationWebService/GetAvailableTargetWebByUserId", RequestNamespace="http://Talrevan/Business/WebServices/ConfigurationWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/ConfigurationWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public TargetWebData GetAvailableTargetWebByUserId() {
            object[] results = this.Invoke("GetAvailableTargetWebByUserId", new object[0]);
            return ((TargetWebData)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetAvailableTargetWebByUserId(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAvailableTargetWebByUserId", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public TargetWebData EndGetAvailableTargetWebByUserId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TargetWebData)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/ConfigurationWebService/GetMoreTargetWeb", RequestNamespace="http://Talrevan/Business/WebServices/ConfigurationWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/ConfigurationWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        public TargetWebData GetMoreTargetWeb() {
            object[] results = this.Invoke("GetMoreTargetWeb", new object[0]);
            return ((TargetWebData)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetMoreTargetWeb(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetMoreTargetWeb", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public TargetWebData EndGetMoreTargetWeb(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TargetWebData)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/ConfigurationWebService/SaveUserWeb", RequestNamespace="http://Talrevan/Business/WebServices/ConfigurationWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/ConfigurationWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        public void SaveUserWeb(UserWebData data) {
            this.Invoke("SaveUserWeb", new object[] {
                        data});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSaveUserWeb(UserWebData data, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SaveUserWeb", new object[] {
                        data}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndSaveUserWeb(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/ConfigurationWebService/GetAllAvailableTargetWeb", RequestNamespace="http://Talrevan/Business/WebServices/ConfigurationWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/ConfigurationWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        public TargetWebData GetAllAvailableTargetWeb(string keyword, string category) {
            object[] results = this.Invoke("GetAllAvailableTargetWeb", new object[] {
                        keyword,
                        category});
            return ((TargetWebData)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetAllAvailableTargetWeb(string keyword, string category, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAllAvailableTargetWeb", new object[] {
                        keyword,
                        category}, callback, asyncState);
        }
        
        /// <remarks/>
        public TargetWebData EndGetAllAvailableTargetWeb(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((TargetWebData)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/ConfigurationWebService/BuyTargetWeb", RequestNamespace="http://Talrevan/Business/WebServices/ConfigurationWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/ConfigurationWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        public void BuyTargetWeb(System.Guid webId) {
            this.Invoke("BuyTargetWeb", new object[] {
                        webId});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginBuyTargetWeb(System.Guid webId, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("BuyTargetWeb", new object[] {
                        webId}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndBuyTargetWeb(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Talrevan/Business/WebServices/ConfigurationWebService/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://Talrevan/Business/WebServices/ConfigurationWebService/", IsNullable=false)]
    public class AuthenticationHeader : System.Web.Services.Protocols.SoapHeader {
        
        /// <remarks/>
        public string AuthenticationName;
        
        /// <remarks/>
        public string AuthenticationPassword;
        
        /// <remarks/>
        public string AuthenticationOrganizationCode;
        
        /// <remarks/>
        public string AuthenticationTicket;
    }
}
