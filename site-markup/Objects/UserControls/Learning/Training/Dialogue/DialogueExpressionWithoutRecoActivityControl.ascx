<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.DialogueExpressionWithoutRecoActivityControl" %>
<%@ Register Src="~/Objects/UserControls/Learning/Training/Common/Toolbar/Toolbar.ascx" TagName="Toolbar" TagPrefix="uc" %>
<tmmwc:TooltipControl ID="tooltipOnButton" runat="server" />
<sw:SelvivikLabel ID="lblTitle" runat="server" />
<uc:Toolbar ID="tmmToolbar" runat="server" Buttons="Help,Translation" />
<sw:SelvivikLabel ID="lblMsg" runat="server" />
<sw:SelvivikLabel ID="lblInstruction" runat="server" />
<tmmwc:ScreenHelperControl ID="screenHelper" runat="server" />
<tmml:ActivityInformation ID="activityInformation" runat="server" />
<asp:Panel ID="pnlSubActivity" runat="server" />
