<%@ WebService Language="C#" Class="Talrevan.Business.WebServices.CommunicationWebService, Talrevan.WebServices" %>
