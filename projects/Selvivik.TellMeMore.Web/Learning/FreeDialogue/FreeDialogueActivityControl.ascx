<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="FreeDialogueActivityControl.ascx.cs" Inherits="Selvivik.TellMeMore.Web.Learning.FreeDialogue.FreeDialogueActivityControl" %>
<%@ Register Assembly="Selvivik.TellMeMore.WebControls" Namespace="Selvivik.TellMeMore.WebControls" TagPrefix="tmm" %>
<%@ Register Assembly="Selvivik.TellMeMore.WebControls" Namespace="Selvivik.TellMeMore.WebControls.Learning" TagPrefix="tmml" %>
<%@ Register Assembly="Selvivik.Web.WebControls" Namespace="Selvivik.Web.WebControls" TagPrefix="aw" %>
<div class="freeDialogue" id="<%= this.ClientID %>">
    <tmm:TooltipControl ID="tooltipOnButton" runat="server" />
    <div class="learningTop">
        <h2 class="activity">
            <aw:SelvivikLabel ID="lblTitle" runat="server" /></h2>


        <div class="insteadToolbar"></div>
        <div class="instruction" id="instructionArea">
            <h2>
                <asp:Label ID="lblInstructions" runat="server" /></h2>
            <tmm:ScreenHelperControl ID="screenHelper" runat="server" />
        </div>
        <tmml:ActivityInformation ID="activityInformation" runat="server" />
    </div>
    <div class="primarygrammar">
        <tmml:PrimaryGrammarLinks ID="primaryGrammarLinks" runat="server" />
    </div>
    <asp:Panel ID="pnlSubActivity" runat="server"></asp:Panel>
    

</div>
