<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Objects.UserControls.Statistics.Synthesis.FreeModeUserControl" %>
<%@ Register Src="~/Objects/UserControls/Statistics/Synthesis/Charts/PieChartUserControl.ascx" TagName="PieChartUserControl" TagPrefix="uc" %>
<asp:Literal ID="lblTitle" runat="server" />
<asp:Label ID="lblCurrentTime" runat="server" />
<asp:Label ID="lblHeader_Levels" runat="server" />
<sw:StyledDropDownListWithButton ID="ddlHeader_Levels" runat="server" />
<asp:Literal ID="lblHeader_TimePast_Prefix" runat="server" />
<asp:Literal ID="lblHeader_TimePast_Content" runat="server" />
<asp:Literal ID="lblHeader_ActivitiesFinished" runat="server" />
<asp:Literal ID="lblHeader_FinishedAndCorrect" runat="server" />
<asp:Repeater ID="rptMain" runat="server" OnItemDataBound="rptMain_ItemDataBound">
<ItemTemplate>
<h3><asp:Literal ID="lblTitle" runat="server" /></h3>
<asp:Repeater ID="rptWorkShops" runat="server">
<HeaderTemplate><table class="workshops"></HeaderTemplate>
<ItemTemplate>
<tr><td class="workshop"><asp:Literal ID="lblWorkShopTitle" runat="server" /></td>
<td class="done"><uc:PieChartUserControl runat="server" /><asp:Literal ID="lblDone" runat="server" /></td>
<td class="correct"><uc:PieChartUserControl runat="server" /><asp:Literal ID="lblCorrect" runat="server" /></td></tr>
</ItemTemplate>
<FooterTemplate></table></FooterTemplate>
</asp:Repeater>
</ItemTemplate>
</asp:Repeater>
