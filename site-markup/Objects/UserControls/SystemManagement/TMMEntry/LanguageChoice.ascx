<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.SystemManagement.LanguageChoice" %>
<h1><asp:Label ID="lblTitle" runat="server" /></h1>
<asp:PlaceHolder ID="phCourseLanguageList" runat="server" />
<asp:HiddenField ID="hfSelectedLanguage" runat="server" />
<tmmwc:DisciplineBubbleControl ID="displineBubble" runat="server" />
<p><sw:SelvivikButton ID="btnValidate" runat="server" /></p>
