<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.SystemManagement.OnlineRegistration" %>
<h1><asp:Label ID="lblPageTitle" runat="server" /></h1>
<p><asp:Label ID="lblRegistText" runat="server" /></p>
<h2><asp:Label ID="lblAdvantageTitle" runat="server" /></h2>
<ul>
    <li><asp:Label ID="lblAdvantageText1" runat="server" /></li>
    <li><asp:Label ID="lblAdvantageText2" runat="server" /></li>
    <li><asp:Label ID="lblAdvantageText3" runat="server" /></li>
    <li><asp:Label ID="lblAdvantageText4" runat="server" /></li>
</ul>
<p><asp:CheckBox ID="cbxNeverRegister" runat="server" /> <sw:SelvivikButton ID="btnRegisterLater" runat="server" /></p>
