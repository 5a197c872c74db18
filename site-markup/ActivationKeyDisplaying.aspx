<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.ActivationKeyDisplaying" %>
<%@ Register Src="~/Objects/UserControls/SystemManagement/TMMEntry/ActivationKeyDisplayingUserControl.ascx" TagName="ActivationKeyDisplayingUserControl" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="c" runat="server">
    <uc:ActivationKeyDisplayingUserControl ID="ActivationKeyDisplayingUserControl1" runat="server" />
</asp:Content>
