<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.TellMeMore.Learning.TrainingPage" %>
<asp:Content ContentPlaceHolderID="c" runat="server">
    <asp:Panel ID="upContainer" runat="server">
        <tmmweb:TrainingPageControl ID="ActivityContainer" runat="server" />
    </asp:Panel>
    <asp:PlaceHolder ID="phActiviX" runat="server" />
</asp:Content>
