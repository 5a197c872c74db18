<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.LevelDeclarationByTest" %>
<%@ Register Src="~/Objects/UserControls/SystemManagement/TMMEntry/LevelDeclarationNeedActivationByTestUserControl.ascx" TagName="LevelDeclarationNeedActivationByTestUserControl" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="c" runat="server">
    <asp:UpdatePanel ID="upContainer" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <uc:LevelDeclarationNeedActivationByTestUserControl ID="LevelDeclarationNeedActivationByTestUserControl1" runat="server" />
</asp:Content>
