<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.RolePlayingDubbingSubActivity" %>
<div id="<%=this.ClientID%>" class="learning">
<tmml:SpeechRecoMessageBox ID="tmmSpeechRecoMessageBox" runat="server" />
<tmml:SpeechRecoMessageBox ID="SpeechRecoMessageBox1" runat="server" />
<asp:Label ID="lblA" runat="server" />
<asp:Image ID="Image1" runat="server" />
<asp:Label ID="lblActor" runat="server" />
<asp:Label ID="lbUserIndex" runat="server" />
<tmmajax:SpeechRecognition ID="recoCtrl" runat="server" />
<asp:Label ID="lblTittle" runat="server" />
<tmmc:VideoPlayerCtrl ID="VideoPlayerCtrl1" runat="server" />
<tmmc:SoundPlayerCtrl ID="tmmSoundPlayer" runat="server" />
</div>
