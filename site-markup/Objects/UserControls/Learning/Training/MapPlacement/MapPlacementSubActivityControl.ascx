<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.MapPlacementSubActivityControl" %>
<div id="<%= ClientID %>">
<asp:Label ID="lblTitle" runat="server" />
<asp:Panel ID="pnlMap" runat="server" />
<asp:Panel ID="pnlSource" runat="server" />
<sw:SelvivikButton ID="btnSolution" runat="server" />
<sw:SelvivikButton ID="btnCorrection" runat="server" />
<sw:DragAndDropExtender ID="extDrapAndDrop" runat="server" />
</div>
