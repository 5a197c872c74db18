<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.SystemManagement.ActivationKeyDisplayingUserControl" %>
<asp:Label ID="lblTitle" runat="server" />
<asp:Label ID="lblContentTitle" runat="server" />
<asp:Label ID="lblTip" runat="server" />
<asp:Label ID="lblLicenceKey" runat="server" />
<asp:HyperLink ID="hlnkPrint" runat="server" />
<asp:Label ID="lblSendByEmail" runat="server" />
<asp:Label ID="lblUserEmail" runat="server" />
<asp:Label ID="lblPDFAccess" runat="server" />
<sw:SelvivikButton ID="btnPrious" runat="server" />
<sw:SelvivikButton ID="btnNext" runat="server" />
<sw:SelvivikButton ID="btnCancel" runat="server" />
