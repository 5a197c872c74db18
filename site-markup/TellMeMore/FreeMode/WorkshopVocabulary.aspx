<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.WorkshopVocabulary" %>
<%@ Register Src="~/Objects/UserControls/SystemManagement/FreeMode/WorkshopVocabularyUserControl.ascx" TagName="WorkshopVocabularyUserControl" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="c" runat="server">
    <uc:WorkshopVocabularyUserControl ID="WorkshopVocabulary1" runat="server" />
</asp:Content>
