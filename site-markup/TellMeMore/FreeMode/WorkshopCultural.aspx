<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.WorkshopCultural" %>
<%@ Register Src="~/Objects/UserControls/SystemManagement/FreeMode/WorkshopCulturalUserControl.ascx" TagName="WorkshopCulturalUserControl" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="c" runat="server">
    <uc:WorkshopCulturalUserControl ID="WorkshopCultural1" runat="server" />
</asp:Content>
