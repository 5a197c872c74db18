<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.WelcomeNoActivation" %>
<%@ Register Src="~/Objects/UserControls/SystemManagement/TMMEntry/WelcomeNoActivation.ascx" TagName="WelcomeNoActivation" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="c" runat="server">
    <uc:WelcomeNoActivation ID="WelcomeNoActivation1" runat="server" />
</asp:Content>
