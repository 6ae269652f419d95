/*
 * Client-side SOAP calls to a communication service that sends a fax of a file, places a phone
 * call between two numbers and sends a text message. Each operation has a blocking form and a
 * Begin/End pair. Both forms hand the operation name and an argument array to the base class's
 * Invoke or BeginInvoke, and the base class serializes that array into the request. The shared
 * AuthenticationHeaderValue field goes out as a SOAP header on every one of these requests. No
 * operation returns data, so the End methods only complete the exchange and surface any fault.
 */
namespace Talrevan.Business.Communication {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// One instance holds the endpoint URL and the header state for all three operations, so
    /// callers who share an instance also share whatever credentials are currently set on it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="CommunicationWebServiceSoap", Namespace="http://Talrevan/Business/WebServices/CommunicationWebService/")]
    public class CommunicationWebService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// Every method below that carries a SoapHeader attribute naming this field reads it when
        /// the request is built. Assigning it once covers later calls on this instance, and
        /// replacing it changes what the next request carries.
        /// </summary>
        public AuthenticationHeader AuthenticationHeaderValue;
        
        public CommunicationWebService() {
            // This is only a default endpoint on the local machine; callers can reassign Url
            // before any call to reach another host.
            this.Url = "http://localhost:9009/CommunicationWebService.asmx";
        }
        
        /// <summary>
        /// With wrapped literal style, receiverFax and file become child elements, in that order,
        /// of a SendFax element in the request namespace. The argument array passed to Invoke must
        /// keep the same order as the parameter list.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CommunicationWebService/SendFax", RequestNamespace="http://Talrevan/Business/WebServices/CommunicationWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CommunicationWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SendFax(string receiverFax, string file) {
            this.Invoke("SendFax", new object[] {
                        receiverFax,
                        file});
        }
        
        /// <summary>
        /// This returns as soon as the request is started. The returned IAsyncResult must later be
        /// given to EndSendFax, which waits for completion and rethrows any fault the call raised.
        /// </summary>
        public System.IAsyncResult BeginSendFax(string receiverFax, string file, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SendFax", new object[] {
                        receiverFax,
                        file}, callback, asyncState);
        }
        
        public void EndSendFax(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// This is the same header and wrapping scheme as SendFax, with myPhone and
        /// destinationPhoneNumber as the two ordered child elements.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CommunicationWebService/PhoneCall", RequestNamespace="http://Talrevan/Business/WebServices/CommunicationWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CommunicationWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void PhoneCall(string myPhone, string destinationPhoneNumber) {
            this.Invoke("PhoneCall", new object[] {
                        myPhone,
                        destinationPhoneNumber});
        }
        
        public System.IAsyncResult BeginPhoneCall(string myPhone, string destinationPhoneNumber, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("PhoneCall", new object[] {
                        myPhone,
                        destinationPhoneNumber}, callback, asyncState);
        }
        
        /// <summary>
        /// Call this even though nothing is returned; otherwise a failed call goes unnoticed.
        /// </summary>
        public void EndPhoneCall(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <summary>
        /// This follows the same shape as the other two operations, with mobilePhone followed by
        /// message in the wrapped request element.
        /// </summary>
        [System.Web.Services.Protocols.SoapHeaderAttribute("AuthenticationHeaderValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://Talrevan/Business/WebServices/CommunicationWebService/SendSMS", RequestNamespace="http://Talrevan/Business/WebServices/CommunicationWebService/", ResponseNamespace="http://Talrevan/Business/WebServices/CommunicationWebService/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void SendSMS(string mobilePhone, string message) {
            this.Invoke("SendSMS", new object[] {
                        mobilePhone,
                        message});
        }
        
        public System.IAsyncResult BeginSendSMS(string mobilePhone, string message, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SendSMS", new object[] {
                        mobilePhone,
                        message}, callback, asyncState);
        }
        
        public void EndSendSMS(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
    }

    /// <summary>
    /// This type is distinct from the AuthenticationHeader in the company client, because its
    /// namespace differs, so one instance cannot be assigned to both clients. Each public field is
    /// serialized as a child element of the header.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://Talrevan/Business/WebServices/CommunicationWebService/")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://Talrevan/Business/WebServices/CommunicationWebService/", IsNullable=false)]
    public class AuthenticationHeader : System.Web.Services.Protocols.SoapHeader {
        /// <summary>
        /// All four fields are plain strings sent as they stand; nothing here checks whether they
        /// are present or well formed.
        /// </summary>
        public string AuthenticationName;
        public string AuthenticationPassword;
        public string AuthenticationOrganizationCode;
        public string AuthenticationTicket;
    }
}
