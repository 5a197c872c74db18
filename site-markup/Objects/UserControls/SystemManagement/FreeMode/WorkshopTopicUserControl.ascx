<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.SystemManagement.WorkshopTopicUserControl" %>
<asp:Panel ID="upContainer" runat="server" />
<tmmwc:TooltipControl ID="tootipControl" runat="server" />
<asp:Label ID="lblTitle" runat="server" />
<tmml:CategoriesTopicsPanel ID="CategoriesTopicsPanel1" runat="server" OnItemClick="CategoriesTopicsPanel1_ItemClick" />
<tmml:ActivityGroups ID="ActivityGroups1" runat="server" />
<tmml:ExportButton ID="exportButton" runat="server" ModeType="FreeModeTheme" />
