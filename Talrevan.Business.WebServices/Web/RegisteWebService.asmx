<%@ WebService Language="C#" Class="Talrevan.Business.WebServices.RegisteWebService, Talrevan.WebServices" %>
