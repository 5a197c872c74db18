<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="FreeDialogueSubActivityControl.ascx.cs" Inherits="Selvivik.TellMeMore.Web.Learning.FreeDialogue.FreeDialogueSubActivityControl" %>
<%@ Register Assembly="Selvivik.TellMeMore.WebControls" Namespace="Selvivik.TellMeMore.WebControls.Learning" TagPrefix="tmml" %>
<%@ Register Assembly="Selvivik.TellMeMore.Web.Common" Namespace="Selvivik.TellMeMore.Ajax.SpeechRecognition" TagPrefix="tmmajax" %>
<div class="contentArea" id="<%= this.ClientID %>" style="background: url(<%= Background %>) no-repeat">
    
    <dl class="speechArea" id="<%= AvatarControlId %>">
        <dt class="titleRole">
            <asp:Label ID="AvatarRole" runat="server" /></dt>
        <dd class="headFigure">
            <img src="<%= UserImage %>" />
        </dd>
        <dd class="role" id="<%= AvatarUserNameId %>">
            <asp:Label ID="AvatarUserName" runat="server" /></dd>
        <dd class="speechRecoArea">
            <tmmajax:SpeechRecognition ID="recoCtrl" runat="server">
            </tmmajax:SpeechRecognition>
        </dd>
    </dl>
    
    <div class="context">
        <div class="buttonArea" id="<%= PlayContainerId %>">
            <tmml:ContextDropDownMenu ID="contextDropDownMenu" runat="server" />
            <tmml:AudioControl ID="audioControl" runat="server" />
            <tmml:VoiceoverControl ID="voiceoverControl" runat="server" />
        </div>
        <tmml:VeilControl ID="veilControl" runat="server" />
        <tmml:ContextControl ID="contextControl" runat="server" />
        <div class="dialogueArea" id="<%= DialogueContainerId %>">
            <tmml:SuggestionControl ID="suggestionControl" runat="server" />
            <tmml:InterlocutorControl ID="interlocutorControl" runat="server" />
            <tmml:SpeechBalloon ID="speechBalloonControl" runat="server" />
        </div>
        <div class="recall" id="<%= ScriptContainerId %>" style="display: none">
            <div class="title">
            </div>
            <h2>
                <span class="fl" id="<%= ScriptTitleId %>">
                    <%= ScriptTitle %></span>
                <tmml:ScriptAudioControl ID="scriptAudioControl" runat="server" />
            </h2>
            <tmml:ScriptControl ID="scriptControl" runat="server" />
        </div>
    </div>
</div>
<tmml:SpeechRecoMessageBox ID="tmmSpeechRecoMessageBox" runat="server" />
