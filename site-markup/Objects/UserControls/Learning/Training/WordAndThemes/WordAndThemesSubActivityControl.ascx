<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.WordAndThemesSubActivityControl" %>
<div id="<%=this.ClientID%>">
<div id="statisticBar" runat="server"></div>
<div id="readArea" runat="server"></div>
<div id="arrowArea" runat="server"></div>
<div id="categoryAreaLeft" runat="server"></div>
<div id="categoryAreaRight" runat="server"></div>
<sw:SelvivikButton ID="solutionButton" runat="server" />
<sw:SelvivikButton ID="confirmButton" runat="server" />
<tmmc:SoundPlayerCtrl ID="tmmSoundPlayer" runat="server" />
</div>
