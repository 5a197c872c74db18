<%@ Page Language="C#" MasterPageFile="~/Objects/MasterPages/Default.master" AutoEventWireup="true" CodeBehind="Synthesis.aspx.cs" Inherits="Selvivik.TellMeMore.Web.TellMeMore.Learning.Synthesis.Synthesis" Theme="Default" MaintainScrollPositionOnPostBack="true" %>
<%@ Register Src="~/Objects/UserControls/Statistics/Synthesis/SynthesisUserControl.ascx" TagName="SynthesisUserControl" TagPrefix="uc" %>
<asp:Content ID="conMain" ContentPlaceHolderID="c" runat="server">
    
    <uc:SynthesisUserControl ID="ucSynthesis" runat="server" />
    
</asp:Content>
