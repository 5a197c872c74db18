<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.WorkshopGrammar" %>
<%@ Register Src="~/Objects/UserControls/SystemManagement/FreeMode/WorkshopGrammarUserControl.ascx" TagName="WorkshopGrammarUserControl" TagPrefix="uc" %>
<asp:Content ContentPlaceHolderID="c" runat="server">
    <uc:WorkshopGrammarUserControl ID="WorkshopGrammar1" runat="server" />
</asp:Content>
