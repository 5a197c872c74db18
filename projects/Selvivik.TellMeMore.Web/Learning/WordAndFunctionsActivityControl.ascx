<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WordAndFunctionsActivityControl.ascx.cs" Inherits="Selvivik.TellMeMore.Web.Learning.WordAndFunctionsActivityControl" %>
<%@ Register Src="~/Objects/UserControls/Learning/Training/Common/Toolbar/Toolbar.ascx" TagName="Toolbar" TagPrefix="tmm" %>
<%@ Register Assembly="Selvivik.TellMeMore.WebControls" Namespace="Selvivik.TellMeMore.WebControls" TagPrefix="tmmwc" %>
<%@ Register Assembly="Selvivik.TellMeMore.WebControls" Namespace="Selvivik.TellMeMore.WebControls.Learning" TagPrefix="learning" %>
<%@ Register Assembly="Selvivik.Web.WebControls" Namespace="Selvivik.Web.WebControls" TagPrefix="selvivik" %>
<div id="<%= ClientID %>" class="wordAndFunctions">
    <tmmwc:TooltipControl ID="tooltipOnButton" runat="server" />
    <div class="learningTop1">
        <h2 class="activity">
            <asp:Label ID="titleLabel" runat="server" />
        </h2>
        <tmm:Toolbar ID="tmmHeaderToolBar" runat="server" Buttons="Help,Solution" />
        <div class="chronometer">
            <selvivik:SelvivikLabel ID="messageLabel" runat="server" Visible="false" />
        </div>
        <div class="instruction" id="instructionArea">
            <h2>
                <asp:Label ID="instructionLabel" runat="server" /></h2>
            <tmmwc:ScreenHelperControl ID="screenHelper" runat="server" />
        </div>
        <learning:ActivityInformation ID="activityInformation" runat="server" />
    </div>
    <asp:Panel ID="subActivityPanel" runat="server">
    </asp:Panel>
</div>
