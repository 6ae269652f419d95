<%@ WebService Language="C#" Class="Talrevan.Business.WebServices.ConfigurationWebService, Talrevan.WebServices" %>
