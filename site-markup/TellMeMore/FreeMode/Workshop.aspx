<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Workshop" %>
<%@ Register Src="~/Objects/UserControls/SystemManagement/FreeMode/WorkshopUserControl.ascx" TagName="WorkshopUserControl" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="c" runat="server">
    <uc:WorkshopUserControl ID="Workshop1" runat="server" />
</asp:Content>
