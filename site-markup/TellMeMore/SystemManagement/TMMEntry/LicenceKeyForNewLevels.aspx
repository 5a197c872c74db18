<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.LicenceKeyForNewLevels" %>
<%@ Register Src="~/Objects/UserControls/SystemManagement/TMMEntry/LicenceKeyForNewLevelsUserControl.ascx" TagName="LicenceKeyForNewLevelsUserControl" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="c" runat="server">
    <asp:UpdatePanel ID="upContainer" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <uc:LicenceKeyForNewLevelsUserControl ID="LicenceKeyForNewLevelsUserControl1" runat="server" />
</asp:Content>
