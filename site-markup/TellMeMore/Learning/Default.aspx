<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.Default" %>
<asp:Content ContentPlaceHolderID="c" runat="server">
    <asp:Panel ID="upContainer" runat="server">
        <tmmweb:DefaultPageControl ID="DefaultPageControl1" runat="server" />
    </asp:Panel>
</asp:Content>
