<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.WorkshopListening" %>
<%@ Register Src="~/Objects/UserControls/SystemManagement/FreeMode/WorkshopListeningUserControl.ascx" TagName="WorkshopListeningUserControl" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="c" runat="server">
    <uc:WorkshopListeningUserControl ID="WorkshopListening1" runat="server" />
</asp:Content>
