<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.VideoSupportSubActivity" %>
<div id="<%=this.ClientID%>" class="learning">
<asp:Label ID="lbTitle" runat="server" />
<tmmc:VideoPlayerCtrl ID="VideoPlayerCtrl1" runat="server" />
<tmmc:SoundPlayerCtrl ID="tmmSoundPlayer" runat="server" />
</div>
