<%@ Control Language="C#" EnableTheming="True" CodeBehind="MysteryPhraseActivityControl.ascx.cs" Inherits="Selvivik.TellMeMore.Web.Learning.MysteryPhraseActivityControl" %>
<%@ Register Src="../Common/Toolbar/Toolbar.ascx" TagName="Toolbar" TagPrefix="uc" %>
<%@ Register Src="MysteryPhraseSubActivityControl.ascx" TagName="MysteryPhraseSubActivityControl"
    TagPrefix="uc" %>
<div id="<%=this.ClientID%>" class="mysteryPhrase">
    <tmm:TooltipControl ID="tooltipOnButton" runat="server" />
    <div class="learningTop">
        <h2 class="activity">
            <asp:Label runat="server" ID="titleLabel"/>
        </h2>
        <uc:Toolbar ID="tmmHeaderToolBar" runat="server" Buttons="EndSubActivity|EndActivity"/>
        <div class="chronometer">
            <atml:SelvivikLabel runat="server" ID="messageLabel" visible="False"/>
        </div>
        <div class="instruction" id="instructionArea">
            <h2>
                <asp:Label runat="server" ID="instructionLabel"/></h2>
            <tmm:ScreenHelperControl ID="screenHelper" runat="server" />
        </div>
        <tmm:ActivityInformation ID="activityInformation" runat="server"/>
    </div>
    <asp:Panel id="subActivityPanel" runat="server">
    </asp:Panel>
</div>
