<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.WordPronunciationSubActivityControl" %>
<div id="<%=this.ClientID%>" class="learning">
<%-- the code moves the player extender into the curves graph: the children stand in a place holder, whose collection may change --%>
<asp:PlaceHolder ID="phSubActivity" runat="server">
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
</asp:PlaceHolder>
</div>
