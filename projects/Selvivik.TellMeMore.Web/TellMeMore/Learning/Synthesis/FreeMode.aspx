<%@ Page Title="" Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" AutoEventWireup="true" CodeBehind="FreeMode.aspx.cs" Inherits="Selvivik.TellMeMore.Web.TellMeMore.Learning.Synthesis.FreeMode" Theme="Default" MaintainScrollPositionOnPostBack="true" %>
<%@ Register Src="~/Objects/UserControls/Statistics/Synthesis/FreeModeUserControl.ascx" TagName="FreeModeUserControl" TagPrefix="uc" %>
<asp:Content ID="Content1" ContentPlaceHolderID="c" runat="server">
    <uc:FreeModeUserControl ID="ucFreeMode" runat="server" />
</asp:Content>
