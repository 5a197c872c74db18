<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.WordPronunciationSubActivityControl" %>
<asp:Label ID="instructionLabel" runat="server" />
<asp:UpdatePanel ID="upReco" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="recoArea" runat="server" />
<tmmajax:SpeechRecognition ID="recoControl" runat="server" />
<asp:UpdatePanel ID="upSoundCurve" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="soundCurveArea" runat="server" />
<sw:SoundCurvesGraph ID="soundCurvesGraph" runat="server" />
<tmml:PronunciationHistoryPanel ID="historyPanel" runat="server" />
<sw:MediumPlayerExtender ID="audioPlayerExtender" runat="server" />
<tmmc:SoundPlayerCtrl ID="tmmSoundPlayer" runat="server" />
<tmml:SpeechRecoMessageBox ID="tmmSpeechRecoMessageBox" runat="server" />
