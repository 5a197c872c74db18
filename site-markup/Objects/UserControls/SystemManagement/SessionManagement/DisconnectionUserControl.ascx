<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.SystemManagement.DisconnectionUserControl" %>
<asp:LinkButton ID="lbnDisconnect" runat="server" />
