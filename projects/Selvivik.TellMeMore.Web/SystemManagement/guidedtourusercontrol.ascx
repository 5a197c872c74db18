<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="GuidedTourUserControl.ascx.cs" Inherits="Selvivik.TellMeMore.Web.SystemManagement.GuidedTourUserControl" %><asp:Panel ID="pnlGuideTour" runat="server">
    <asp:Panel ID="pnlHeader" runat="server" class="caption">
        <h5 class="<%= TitleCssClass %>">
            <asp:Label ID="lblGuidedModeTitle" runat="server" Text=""></asp:Label></h5>            
    </asp:Panel>
    <asp:Panel ID="pnlContent" runat="server">
        <dl class="videoArea">
            <dd>
                <asp:Label ID="lblGuidedTour" runat="server"></asp:Label>
            </dd>
            <div>
                <object width="<%= ControlWidth %>" height="<%= ControlHeight %>" classid="clsid:d27cdb6e-ae6d-11cf-96b8-444553540000" codebase="http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=7,0,0,0">
                    <param name="movie" value="<%= GuidedTourSource %>" />
                    <param name="wmode" value="transparent">
                    <param name="quality" value="high" />
                    <param name="allowFullScreen" value="true" />
                    <embed src="<%= GuidedTourSource %>" width="<%= ControlWidth %>" height="<%= ControlHeight %>" quality="high"  type="application/x-shockwave-flash" pluginspage="http://www.macromedia.com/go/getflashplayer" wmode="transparent" allowFullScreen="true" />
                </object>
            </div>
        </dl>
    </asp:Panel>
</asp:Panel>
