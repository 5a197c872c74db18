<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.ExplanationsAndThemesUserControl" %>
<asp:Literal ID="lblTitle" runat="server" />
<asp:Label ID="lblCurrentTime" runat="server" />
<asp:UpdatePanel ID="upExplanations" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="lblExplanations_Title" runat="server" />
<sw:Pagination ID="pgnExplanations" runat="server" />
<asp:Panel ID="pnlExplanations" runat="server" />
<asp:UpdatePanel ID="upThemes" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Label ID="lblThemes_Title" runat="server" />
<sw:Pagination ID="pgnThemes" runat="server" />
<asp:Panel ID="pnlThemes" runat="server" />
