<%@ Control Language="C#" EnableTheming="True" CodeBehind="MysteryPhraseSubActivityControl.ascx.cs" Inherits="Selvivik.TellMeMore.Web.Learning.MysteryPhraseSubActivityControl" %>

<div id="<%=this.ClientID%>" class="learning">
    <div class="textZoneArea">
        <div class="definitionArea">
            <asp:label runat="server" ID="definitionLabel"/></div>
        <div class="phraseArea">
            <ul>
                <li>&nbsp;&nbsp; </li>
                <li>
                    <asp:Panel ID="textZone" runat="server" />
                </li>
            </ul>
        </div>
        <div class="inputUpdatePanel">
            <asp:Panel ID="inputArea" runat="server">
                <atml:SelvivikTextBox ID="phraseTextBox" runat="server" autocomplete="off"/>
            </asp:Panel>
            <div class="buttonList">
                <atml:SelvivikButton runat="server" ID="solutionButton" />
            </div>
        </div>
    </div>
    <div class="countDownArea">
        <asp:Panel ID="countdownImageArea" runat="server">
        </asp:Panel>
        <asp:Panel ID="countdownUl" runat="server">
            <asp:Panel ID="countdownCell1" runat="server">
                7</asp:Panel>
            <asp:Panel ID="countdownCell2" runat="server">
                6</asp:Panel>
            <asp:Panel ID="countdownCell3" runat="server">
                5</asp:Panel>
            <asp:Panel ID="countdownCell4" runat="server">
                4</asp:Panel>
            <asp:Panel ID="countdownCell5" runat="server">
                3</asp:Panel>
            <asp:Panel ID="countdownCell6" runat="server">
                2</asp:Panel>
            <asp:Panel ID="countdownCell7" runat="server">
                1</asp:Panel>
        </asp:Panel>
    </div>
    <div id="SoundContainer" class="scoreArea">
        <tmm:SoundPlayerCtrl ID="tmmSoundPlayer" runat="server" />
    </div>
</div>
