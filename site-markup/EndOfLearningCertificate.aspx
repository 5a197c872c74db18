<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.EndOfLearningCertificate" %>
<asp:Content ContentPlaceHolderID="c" runat="server">
    <asp:Label ID="lblSecurityCode" runat="server" />
    <asp:Label ID="lblDate" runat="server" />
    <asp:Label ID="lblCertificateTitle" runat="server" />
    <asp:PlaceHolder ID="phCertificateText" runat="server" />
    <asp:Label ID="lblTrainingLanguageTitle" runat="server" />
    <asp:PlaceHolder ID="phTrainingLanguage" runat="server" />
    <asp:Label ID="lblLicenceNumberTitle" runat="server" />
    <asp:PlaceHolder ID="phLicenceNumber" runat="server" />
</asp:Content>
