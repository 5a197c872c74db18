<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.SystemManagement.LevelDeclarationNeedActivationByListUserControl" %>
<asp:Label ID="lblPageTitle" runat="server" />
<asp:Label ID="lblIntroduction" runat="server" />
<tmmwc:LevelListControl ID="levelList" runat="server" />
<div id="pnlLevelTitleArea" runat="server"></div>
<asp:Label ID="lblLevelTitle" runat="server" />
<asp:Label ID="lblLevelDescription" runat="server" />
<sw:SelvivikButton ID="btnPrevious" runat="server" />
<sw:SelvivikButton ID="btnActiviteLevel" runat="server" />
<sw:SelvivikButton ID="btnCancel" runat="server" />
<tmmwc:DialogueWindowInformationControl ID="errorMessageDialogue" runat="server" />
<tmmwc:DialogueWindowInformationControl ID="informationMessageBox" runat="server" />
