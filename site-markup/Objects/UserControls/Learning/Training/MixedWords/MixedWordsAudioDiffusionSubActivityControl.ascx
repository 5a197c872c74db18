<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.MixedWordsAudioDiffusionSubActivityControl" %>
<div id="<%= ClientID %>">
<asp:Label ID="familyId" runat="server" />
<tmml:MixedWordsGrid ID="MixedWordsGrid" runat="server" />
<sw:SelvivikButton ID="btnSolution" runat="server" />
<tmml:MixedWordsList ID="MixedWordsList" runat="server" />
</div>
