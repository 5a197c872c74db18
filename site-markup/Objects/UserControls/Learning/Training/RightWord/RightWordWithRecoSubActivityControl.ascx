<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.RightWordWithRecoSubActivityControl" %>
<tmmajax:SpeechRecognition ID="recoCtrl" runat="server" />
<asp:Label ID="lblQuestionExplain" runat="server" />
<tmml:Question ID="tmmQuestion" runat="server" />
<asp:Label ID="lblChoices" runat="server" />
<tmml:ProposalRadioGroup ID="pnlProposal" runat="server" />
<sw:SelvivikButton ID="btnSolution" runat="server" />
<sw:SelvivikButton ID="btnCorrection" runat="server" />
<tmml:SpeechRecoMessageBox ID="tmmSpeechRecoMessageBox" runat="server" />
