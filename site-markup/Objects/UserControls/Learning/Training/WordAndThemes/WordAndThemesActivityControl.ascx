<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.WordAndThemesActivityControl" %>
<%@ Register Src="~/Objects/UserControls/Learning/Training/Common/Toolbar/Toolbar.ascx" TagName="Toolbar" TagPrefix="uc" %>
<tmmwc:TooltipControl ID="tooltipOnButton" runat="server" />
<asp:Label ID="titleLabel" runat="server" />
<sw:SelvivikLabel ID="messageLabel" runat="server" />
<asp:Label ID="instructionLabel" runat="server" />
<tmmwc:ScreenHelperControl ID="screenHelper" runat="server" />
<asp:Panel ID="subActivityPanel" runat="server" />
<uc:Toolbar ID="tmmHeaderToolBar" runat="server" />
<tmml:ActivityInformation ID="activityInformation" runat="server" />
