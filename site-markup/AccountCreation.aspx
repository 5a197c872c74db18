<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.AccountCreation" %>
<%@ Register Src="~/Objects/UserControls/SystemManagement/TMMEntry/AccountCreation.ascx" TagName="AccountCreation" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="c" runat="server">
    <uc:AccountCreation ID="AccountCreation1" runat="server" />
</asp:Content>
