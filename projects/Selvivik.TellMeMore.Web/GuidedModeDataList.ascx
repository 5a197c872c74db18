<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.GuidedModeDataList" %>

<table>
    <tr class="caption">
      <td class="lessonCap"><asp:Localize ID="locLessons" runat="server" /></td>
      <td>&nbsp;</td>
      <td class="done"><asp:Localize ID="locDone" runat="server" /></td>
      <td class="success"><asp:Localize ID="locSucess" runat="server" /></td>
    </tr>
    <asp:Repeater ID="rptData" runat="server">
        <ItemTemplate>
        <asp:PlaceHolder ID="plhNormalRow" runat="server">
        <tr>    
          <td class="lesson"><%# Convert.ToString((Container.DataItem as Selvivik.TellMeMore.BusinessData.Navigation.GuidedMode.Sequence).Title, System.Globalization.CultureInfo.CurrentCulture) %></td>
          <td>
              <input type="checkbox" id="cbxSelect" runat="server" /><asp:HiddenField ID="hidFiles" runat="server" Visible="false" />
          </td>
          <td class="done"><div><span id="progressDone" runat="server" class="progressBar"><b></b></span> </div></td>
          <td class="success"><div><span id="progressSuccess" runat="server" class="progressBar"><b></b></span> </div></td>
        </tr>
        </asp:PlaceHolder>
    
        <asp:PlaceHolder ID="plhEmptyRow" runat="server" Visible="false">
        <tr class="clearBorder">
          <td>&nbsp;</td>
          <td></td>
          <td class="done"></td>
          <td class="success"><div></div></td>
        </tr>    
        </asp:PlaceHolder>
    </ItemTemplate>
    </asp:Repeater>
    <tr>
      <td colspan="4" class="lastRow"></td>
    </tr>
</table>
