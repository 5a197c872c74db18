<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.PronunciationSentenceSubActivityControl" %>
<div id="<%=this.ClientID%>" class="learning">
<asp:UpdatePanel ID="upReco" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="pnlRecoContainer" runat="server" />
<tmmajax:SpeechRecognition ID="recoCtrl" runat="server" />
<asp:UpdatePanel ID="upSoundCurve" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="pnlSoundCurvesArea" runat="server" />
<sw:SoundCurvesGraph ID="soundCurvesGraph" runat="server" />
<tmml:PronunciationHistoryPanel ID="historyPanel" runat="server" />
<tmmc:SoundPlayerCtrl ID="tmmSoundPlayer" runat="server" />
<tmml:SpeechRecoMessageBox ID="tmmSpeechRecoMessageBox" runat="server" />
</div>
