<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.FillInTheBlanksSubActivityControl" %>
<div id="<%=this.ClientID%>" class="learning">
<asp:PlaceHolder ID="phTextWithBlanks" runat="server" />
<asp:PlaceHolder ID="phFillInTheBlanksItems" runat="server" />
<sw:SelvivikButton ID="btnSolution" runat="server" />
<sw:SelvivikButton ID="btnCorrection" runat="server" />
<sw:DragAndDropExtender ID="tmmDragAndDropExtender" runat="server" />
</div>
