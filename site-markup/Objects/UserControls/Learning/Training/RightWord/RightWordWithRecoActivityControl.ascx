<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.RightWordWithRecoActivityControl" %>
<%@ Register Src="~/Objects/UserControls/Learning/Training/Common/Toolbar/Toolbar.ascx" TagName="Toolbar" TagPrefix="uc" %>
<tmmwc:TooltipControl ID="tootipOnButton" runat="server" />
<sw:SelvivikLabel ID="lblTitle" runat="server" />
<uc:Toolbar ID="tmmHeaderToolBar" runat="server" />
<asp:Label ID="lblInstructions" runat="server" />
<tmmwc:ScreenHelperControl ID="screenHelper" runat="server" />
<tmml:ActivityInformation ID="activityInformation" runat="server" />
<tmml:PrimaryGrammarLinks ID="primaryGrammarLinks" runat="server" />
<asp:Panel ID="pnlSubActivity" runat="server" />
<tmmc:SoundPlayerCtrl ID="tmmSoundPlayer" runat="server" />
