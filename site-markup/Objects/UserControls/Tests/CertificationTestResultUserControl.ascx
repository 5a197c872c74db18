<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Objects.UserControls.Tests.CertificationTestResultUserControl" %>
<asp:Panel ID="pnlMain" runat="server" />
<asp:Label ID="lblTitle" runat="server" />
<div id="ddButton" runat="server"></div>
<sw:SelvivikButton ID="btnLaunchTest" runat="server" />
<div id="ddDate" runat="server"></div>
<asp:Label ID="lblPassDate" runat="server" />
<asp:Label ID="lblNoteObtained" runat="server" />
<asp:Label ID="lblScore" runat="server" />
<asp:Label ID="lblPassTest" runat="server" />
