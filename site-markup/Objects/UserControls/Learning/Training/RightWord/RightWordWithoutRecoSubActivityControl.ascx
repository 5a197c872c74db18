<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.RightWordWithoutRecoSubActivityControl" %>
<tmml:Question ID="tmmQuestion" runat="server" />
<tmml:ProposalRadioGroup ID="pnlProposal" runat="server" />
<sw:SelvivikButton ID="btnSolution" runat="server" />
<sw:SelvivikButton ID="btnCorrection" runat="server" />
