<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.TextTransformationSubActivityControl" %>
<div id="<%= ClientID %>" class="learning">
<asp:Label ID="definitionLabel" runat="server" />
<div id="readArea" runat="server"></div>
<div id="textArea" runat="server"></div>
<div id="arrowArea" runat="server"></div>
<div id="inputArea" runat="server"></div>
<div id="validationArea" runat="server"></div>
<div id="keyboardArea" runat="server"></div>
<tmmc:SoundPlayerCtrl ID="tmmSoundPlayer" runat="server" />
<sw:SelvivikButton ID="solutionButton" runat="server" />
<sw:SelvivikButton ID="confirmButton" runat="server" />
<div id="solutionArea" runat="server"></div>
</div>
