<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.MapPlacementActivityControl" %>
<tmmwc:TooltipControl ID="tootipOnButton" runat="server" />
<asp:Label ID="lblTitle" runat="server" />
<sw:SelvivikLabel ID="tmmMessage" runat="server" />
<asp:Label ID="lblInstruction" runat="server" />
<tmmwc:ScreenHelperControl ID="screenHelper" runat="server" />
<tmml:ActivityInformation ID="activityInformation" runat="server" />
<asp:Panel ID="pnlSubActivity" runat="server" />
