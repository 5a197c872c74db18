<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.SystemManagement.WorkshopUserControl" %>
<tmml:WorkshopGroups ID="WorkshopGroups1" runat="server" />
