<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.SystemManagement.WelcomeNeedActivation" %>
<h1><asp:Label ID="lblPageTitle" runat="server" /></h1>
<h2><asp:Label ID="lblCourseName" runat="server" /></h2>
<p><asp:Label ID="lblIntroductionText" runat="server" /></p>
<p><asp:Label ID="lblInputAreaTip" runat="server" /></p>
<p>
    <asp:TextBox ID="txtLicence1" runat="server" MaxLength="4" Columns="4" /> -
    <asp:TextBox ID="txtLicence2" runat="server" MaxLength="4" Columns="4" /> -
    <asp:TextBox ID="txtLicence3" runat="server" MaxLength="4" Columns="4" /> -
    <asp:TextBox ID="txtLicence4" runat="server" MaxLength="4" Columns="4" />
</p>
<p><sw:SelvivikButton ID="btnValidate" runat="server" /> <asp:HyperLink ID="lnkHelp" runat="server" /></p>
<tmmwc:DialogueWindowInformationControl ID="infoDialogue" runat="server" />
