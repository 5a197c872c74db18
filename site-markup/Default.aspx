<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Default" %>
<%@ Register Src="~/Objects/UserControls/SystemManagement/SessionManagement/AuthenticationUserControl.ascx" TagName="AuthenticationUserControl" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="c" runat="server">
    <uc:AuthenticationUserControl ID="authentication" runat="server" />
</asp:Content>
