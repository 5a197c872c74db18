<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WordAndFunctionsSubActivityControl.ascx.cs" Inherits="Selvivik.TellMeMore.Web.Learning.WordAndFunctionsSubActivityControl" %>
<%@ Register Assembly="Selvivik.Web.WebControls" Namespace="Selvivik.Web.WebControls" TagPrefix="selvivik" %>
<%@ Register Assembly="Selvivik.TellMeMore.Controls.WebComponents" Namespace="Selvivik.TellMeMore.Controls.WebComponents" TagPrefix="tmm" %>
<div id="<%= ClientID %>" class="learning" onselectstart="return false" onselect="document.selection.empty()">
    <div class="wordsAndFunction" id="wordsAndFunction">
        <div class="contentArea">
            <div class="readArea">
                <h1 id="statisticBar" runat="server" class="statisticBar">
                </h1>
                <div id="readArea" runat="server" class="readBox">
                </div>
            </div>
            <div id="arrowArea" runat="server" class="directiveSymbolArea">
            </div>
            <div id="categoryAreaLeft" runat="server" class="categoryAreaLeft">
            </div>
            <div id="categoryAreaRight" runat="server" class="categoryAreaRight">
            </div>
            <div class="buttonList">
                <selvivik:SelvivikButton ID="solutionButton" runat="server" Style="visibility: hidden" />
                <selvivik:SelvivikButton ID="confirmButton" runat="server" Style="visibility: hidden" />
            </div>
        </div>
    </div>
    <div id="SoundContainer" class="scoreArea">
        <tmm:SoundPlayerCtrl ID="tmmSoundPlayer" runat="server" />
    </div>
</div>
