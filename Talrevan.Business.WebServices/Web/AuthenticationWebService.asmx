<%@ WebService Language="C#" Class="Talrevan.Business.WebServices.AuthenticationWebService, Talrevan.WebServices" %>
