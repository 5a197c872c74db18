<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.TextWithBlanksControl" %>
<asp:PlaceHolder ID="phTextWithBlanks" runat="server" />
