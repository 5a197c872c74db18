<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.FreeModeUserControl" %>
<asp:Literal ID="lblTitle" runat="server" />
<asp:Label ID="lblCurrentTime" runat="server" />
<asp:Label ID="lblHeader_Levels" runat="server" />
<sw:StyledDropDownListWithButton ID="ddlHeader_Levels" runat="server" />
<asp:Literal ID="lblHeader_TimePast_Prefix" runat="server" />
<asp:Literal ID="lblHeader_TimePast_Content" runat="server" />
<asp:Literal ID="lblHeader_ActivitiesFinished" runat="server" />
<asp:Literal ID="lblHeader_FinishedAndCorrect" runat="server" />
<asp:Repeater ID="rptMain" runat="server"><ItemTemplate></ItemTemplate></asp:Repeater>
