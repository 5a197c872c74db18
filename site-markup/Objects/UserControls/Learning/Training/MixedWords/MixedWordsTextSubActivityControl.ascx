<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.MixedWordsTextSubActivityControl" %>
<div id="<%= ClientID %>">
<asp:Label ID="familyId" runat="server" />
<tmml:MixedWordsGrid ID="MixedWordsGrid" runat="server" />
<div id="Div1" runat="server"></div>
<sw:SelvivikButton ID="btnSolution" runat="server" />
<tmml:MixedWordsList ID="MixedWordsList" runat="server" />
</div>
