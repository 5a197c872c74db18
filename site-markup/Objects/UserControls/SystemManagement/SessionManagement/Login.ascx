<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.SystemManagement.Login" %>
<h1><asp:Label ID="lblChooseAccount" runat="server" /></h1>
<asp:PlaceHolder ID="phCourseLanguageList" runat="server" />
<p><sw:SelvivikButton ID="btnCreate" runat="server" /></p>
