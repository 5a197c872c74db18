<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" AutoEventWireup="true" CodeBehind="GuidedMode.aspx.cs" Inherits="Selvivik.TellMeMore.Web.TellMeMore.Learning.Synthesis.GuidedMode" Theme="Default" MaintainScrollPositionOnPostBack="true" %>
<%@ Register Src="~/Objects/UserControls/Statistics/Synthesis/GuidedModeUserControl.ascx" TagName="GuidedModeUserControl" TagPrefix="uc" %>
<asp:Content ID="conMain" ContentPlaceHolderID="c" runat="server">
    
    <uc:GuidedModeUserControl ID="ucGuidedMode" runat="server" />
      
</asp:Content>
