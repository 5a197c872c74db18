<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.SystemManagement.WelcomeNoActivation" %>
<h1><asp:Label ID="lblPageTitle" runat="server" /></h1>
<h2><asp:Label ID="lblCourseName" runat="server" /></h2>
<p><asp:Label ID="lblIntroductionText" runat="server" /></p>
<p><sw:SelvivikButton ID="btnCreate" runat="server" /></p>
