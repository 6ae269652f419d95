<%@ WebService Language="C#" Class="Talrevan.Business.WebServices.CompanyWebService, Talrevan.WebServices" %>
