<%@ Page Title="" Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" AutoEventWireup="true" CodeBehind="ExplanationsAndThemes.aspx.cs" Inherits="Selvivik.TellMeMore.Web.TellMeMore.Learning.Synthesis.ExplanationsAndThemes" Theme="Default" MaintainScrollPositionOnPostBack="true" %>
<%@ Register Src="~/Objects/UserControls/Statistics/Synthesis/ExplanationsAndThemesUserControl.ascx" TagName="ExplanationsAndThemesUserControl" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="c" runat="server">
    <uc:ExplanationsAndThemesUserControl ID="ucExplanationsAndThemes" runat="server" />
</asp:Content>
