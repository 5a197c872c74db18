<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.DialogueComprehensionWithoutRecoSubActivityControl" %>
<div class="contentArea" id="<%= ClientID %>">
    <div class="videoPlayBar"><tmml:VideoPlayerControlBar ID="tmmVideoPlayerControlBar" runat="server" /></div>
    <div class="dialogueArea">
        <div class="mainArea">
            <div class="questionArea">
                <asp:PlaceHolder ID="pnlQuestionArea" runat="server">
                    <asp:HyperLink ID="hlAudioLink" runat="server" NavigateUrl="javascript:" Visible="false" />
                    <div id="lblQuestionText" runat="server"></div>
                    <div id="lblQuestionTextReplacer" runat="server" style="display: none;"></div>
                    <a style="display: none;">&nbsp;<asp:Label ID="lblQuestionTranslation" runat="server" CssClass="flagButton">&nbsp;</asp:Label></a>
                </asp:PlaceHolder>
            </div>
            <tmml:AnswerListBox ID="tmmAnswerListBox" runat="server" AudioPlayerExtenderBehaviorId="behaviorAudioPlayer" ShowAudioMenuIcon="false" ItemAudioText="" EnableItemPostBack="false" />
            <div class="buttonList">
                <asp:PlaceHolder ID="phButtonArea" runat="server">
                    <sw:SelvivikButton ID="tmmDiscard" runat="server" />
                    <sw:SelvivikButton ID="tmmCorrect" runat="server" />
                </asp:PlaceHolder>
            </div>
        </div>
    </div>
    <sw:MediumPlayerExtender ID="tmmVideoPlayerExtender" runat="server" BehaviorID="behaviorVideoPlayer" TargetControlID="tmmAnswerListBox" />
    <sw:MediumPlayerExtender ID="tmmAudioPlayerExtender" runat="server" BehaviorID="behaviorAudioPlayer" TargetControlID="tmmAnswerListBox" />
    <tmml:AnswerAnimationExtender ID="tmmAnswerAnimationExtender" runat="server" TargetControlID="tmmAnswerListBox" OnClientAnswerAnimationFinished="onAnswerAnimationFinished" OnClientComputerAnswerAnimationFinished="onComputerAnswerAnimationFinished" />
</div>
<div id="SoundContainer"><tmmc:SoundPlayerCtrl ID="tmmSoundPlayer" runat="server" /></div>
