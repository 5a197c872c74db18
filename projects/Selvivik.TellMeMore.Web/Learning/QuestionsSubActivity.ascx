<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.QuestionsSubActivity" %>
<%@ Register Assembly="Selvivik.TellMeMore.WebControls" Namespace="Selvivik.TellMeMore.WebControls.Learning" TagPrefix="tmmLearning" %>
<%@ Register Assembly="Selvivik.Web.WebControls" Namespace="Selvivik.Web.WebControls" TagPrefix="awc" %>
<%@ Register Assembly="Selvivik.TellMeMore.Controls.WebComponents" Namespace="Selvivik.TellMeMore.Controls.WebComponents" TagPrefix="tmmControls" %>
<div id="<%= ClientID %>" class="contentArea ">
    <dl class="questionAndAnswerArea">
        <dt class="questionArea">
            <asp:Label ID="lblQuestion" runat="server" />
        </dt>
        <dt>
            <ul class="answerArea ">
                <tmmLearning:ProposalQuestionRadioGroup ID="pnlProposalQuestionRadio" runat="server" Visible="false" />
                <tmmLearning:ProposalCheckGroup ID="pnlProposalCheck" runat="server" Visible="false" />
            </ul>
        </dt>
        <dd class="buttonList">
            <awc:SelvivikButton ID="btnCorrection" runat="server" />
            <awc:SelvivikButton ID="btnSolution" runat="server" />
        </dd>
    </dl>
       <div id="SoundContainer">
        <tmmControls:SoundPlayerCtrl ID="tmmSoundPlayer" runat="server" />
    </div>
</div>
