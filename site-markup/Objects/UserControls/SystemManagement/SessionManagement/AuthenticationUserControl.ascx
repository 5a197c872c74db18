<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.SystemManagement.AuthenticationUserControl" %>
<sw:SelvivikBox ID="tmmBoxLogOn" runat="server">
    <p><asp:Label ID="lblUserName" runat="server" AssociatedControlID="tbUserName" /> <asp:TextBox ID="tbUserName" runat="server" /></p>
    <p><asp:Label ID="lblPassword" runat="server" AssociatedControlID="tbPassword" /> <asp:TextBox ID="tbPassword" runat="server" TextMode="Password" /></p>
    <p><sw:SelvivikButton ID="btnLogin" runat="server" /></p>
    <p><asp:HyperLink ID="hlForgottenUserName" runat="server" /> <asp:HyperLink ID="hlForgottenPassword" runat="server" /></p>
</sw:SelvivikBox>
