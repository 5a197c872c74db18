<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.WorkshopTopic" %>
<%@ Register Src="~/Objects/UserControls/SystemManagement/FreeMode/WorkshopTopicUserControl.ascx" TagName="WorkshopTopicUserControl" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="c" runat="server">
    <uc:WorkshopTopicUserControl ID="WorkshopTopic1" runat="server" />
</asp:Content>
