<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.ActivityPage" %>
<asp:Content ContentPlaceHolderID="c" runat="server">
    <asp:Panel ID="upContainer" runat="server">
        <asp:Label ID="Label1" runat="server" />
        <asp:PlaceHolder ID="phActiviX" runat="server" />
    </asp:Panel>
</asp:Content>
