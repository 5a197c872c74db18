<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MapActivityControl.ascx.cs" Inherits="Selvivik.TellMeMore.Web.Learning.MapActivityControl" %>
<%@ Register Assembly="Selvivik.Web.WebControls" Namespace="Selvivik.Web.WebControls" TagPrefix="selvivik" %>
<%@ Register Assembly="Selvivik.TellMeMore.WebControls" Namespace="Selvivik.TellMeMore.WebControls" TagPrefix="tmm" %>
<%@ Register Assembly="Selvivik.TellMeMore.WebControls" Namespace="Selvivik.TellMeMore.WebControls.Learning" TagPrefix="tmmLearning" %>

<div id="<%= ClientID %>" class="maps">
    <tmm:TooltipControl ID="tooltipOnButton" runat="server" />
    <div class="learningTop">
        <h2 class="activity">
            <selvivik:SelvivikLabel ID="lblActivityTitle" runat="server" />
        </h2>
        <div class="toolbar"></div>
        <div class="instruction" id="instructionArea">
            <h2>
                <selvivik:SelvivikLabel ID="lblInstruction" runat="server" />
            </h2>
            <tmm:ScreenHelperControl ID="screenHelper" runat="server" />
        </div>
        <tmmLearning:ActivityInformation ID="activityInformation" runat="server" />
    </div>
    <asp:Panel ID="pnlSubActivity" runat="server" />
</div>
