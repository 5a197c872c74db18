<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Login" %>
<%@ Register Src="~/Objects/UserControls/SystemManagement/SessionManagement/Login.ascx" TagName="Login" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="c" runat="server">
    <asp:Panel ID="upContainer" runat="server">
        <uc:Login ID="Login1" runat="server" />
    </asp:Panel>
</asp:Content>
