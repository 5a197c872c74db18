<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.WelcomeNeedActivation" %>
<%@ Register Src="~/Objects/UserControls/SystemManagement/TMMEntry/WelcomeNeedActivation.ascx" TagName="WelcomeNeedActivation" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="c" runat="server">
    <asp:UpdatePanel ID="upContainer" runat="server">
        <ContentTemplate>
            <uc:WelcomeNeedActivation ID="WelcomeNeedActivationUserControl1" runat="server" />
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
