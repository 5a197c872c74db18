<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.LanguageChoice" %>
<%@ Register Src="~/Objects/UserControls/SystemManagement/TMMEntry/LanguageChoice.ascx" TagName="LanguageChoice" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="c" runat="server">
    <asp:Panel ID="upContainer" runat="server">
        <uc:LanguageChoice ID="LanguageChoice1" runat="server" />
    </asp:Panel>
</asp:Content>
