<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.PatchworkSubActivityControl" %>
<tmml:PatchworkPanel ID="tmmImagePanels" runat="server" />
<tmml:PatchworkPanel ID="tmmImagePanelDragAndDrop" runat="server" />
<tmml:PatchworkPanel ID="tmmTextPanel" runat="server" />
<asp:Panel ID="pnlCorrectionButton" runat="server" />
<sw:SelvivikButton ID="tmmSolution" runat="server" />
<sw:SelvivikButton ID="tmmCorrection" runat="server" />
<sw:DragAndDropExtender ID="tmmDragAndDropExtender" runat="server" />
