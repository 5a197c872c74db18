<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.WorkshopWriting" %>
<%@ Register Src="~/Objects/UserControls/SystemManagement/FreeMode/WorkshopWritingUserControl.ascx" TagName="WorkshopWritingUserControl" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="c" runat="server">
    <uc:WorkshopWritingUserControl ID="WorkshopWriting1" runat="server" />
</asp:Content>
