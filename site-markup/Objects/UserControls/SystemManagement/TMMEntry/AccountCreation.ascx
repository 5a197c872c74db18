<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.SystemManagement.AccountCreation" %>
<h1><asp:Label ID="lblPageTitle" runat="server" /></h1>
<p><asp:Label ID="lblIntroductionText" runat="server" /></p>
<p><asp:Label ID="lblInputAreaTip" runat="server" /> <asp:TextBox ID="txtUserName" runat="server" /></p>
<asp:PlaceHolder ID="plhMessage" runat="server"><p><asp:Label ID="lblMessage" runat="server" /></p></asp:PlaceHolder>
<p><sw:SelvivikButton ID="btnOk" runat="server" /> <sw:SelvivikButton ID="btnCancel" runat="server" /></p>
<tmmwc:DialogueWindowInformationControl ID="errorMessageDialogue" runat="server" />
