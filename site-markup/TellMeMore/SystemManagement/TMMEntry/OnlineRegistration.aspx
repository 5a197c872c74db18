<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.OnlineRegistration" %>
<%@ Register Src="~/Objects/UserControls/SystemManagement/TMMEntry/OnlineRegistration.ascx" TagName="OnlineRegistration" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="c" runat="server">
    <uc:OnlineRegistration ID="OnlineRegistration1" runat="server" />
</asp:Content>
