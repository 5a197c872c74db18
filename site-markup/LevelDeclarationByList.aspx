<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.LevelDeclarationByList" %>
<%@ Register Src="~/Objects/UserControls/SystemManagement/TMMEntry/LevelDeclarationNeedActivationByListUserControl.ascx" TagName="LevelDeclarationNeedActivationByListUserControl" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="c" runat="server">
    <asp:UpdatePanel ID="upContainer" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <uc:LevelDeclarationNeedActivationByListUserControl ID="LevelDeclarationNeedActivationByListUserControl1" runat="server" />
</asp:Content>
