<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.DialogueComprehensionWithoutRecoSubActivityControl" %>
<tmml:VideoPlayerControlBar ID="tmmVideoPlayerControlBar" runat="server" />
<asp:PlaceHolder ID="pnlQuestionArea" runat="server" />
<asp:HyperLink ID="hlAudioLink" runat="server" />
<div id="lblQuestionText" runat="server"></div>
<div id="lblQuestionTextReplacer" runat="server"></div>
<asp:Label ID="lblQuestionTranslation" runat="server" />
<tmml:AnswerListBox ID="tmmAnswerListBox" runat="server" />
<asp:PlaceHolder ID="phButtonArea" runat="server" />
<sw:SelvivikButton ID="tmmDiscard" runat="server" />
<sw:SelvivikButton ID="tmmCorrect" runat="server" />
<tmmc:SoundPlayerCtrl ID="tmmSoundPlayer" runat="server" />
<sw:MediumPlayerExtender ID="tmmVideoPlayerExtender" runat="server" />
<sw:MediumPlayerExtender ID="tmmAudioPlayerExtender" runat="server" />
<tmml:AnswerAnimationExtender ID="tmmAnswerAnimationExtender" runat="server" />
