<%@ Page Language="C#" %>
<%-- Mono's FormsAuthentication.GetRedirectUrl sends a login without ReturnUrl here, not to defaultUrl. --%>
<% Response.Redirect(System.Web.Security.FormsAuthentication.DefaultUrl); %>
