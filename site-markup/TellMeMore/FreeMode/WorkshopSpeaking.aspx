<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.WorkshopSpeaking" %>
<%@ Register Src="~/Objects/UserControls/SystemManagement/FreeMode/WorkshopSpeakingUserControl.ascx" TagName="WorkshopSpeakingUserControl" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="c" runat="server">
    <uc:WorkshopSpeakingUserControl ID="WorkshopSpeaking1" runat="server" />
</asp:Content>
