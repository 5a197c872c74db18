<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Learning.QuestionsActivityControl" %>
<%@ Register Src="~/Objects/UserControls/Learning/Training/Common/Toolbar/Toolbar.ascx" TagName="Toolbar" TagPrefix="tmmUc" %>
<%@ Register Assembly="Selvivik.TellMeMore.WebControls" Namespace="Selvivik.TellMeMore.WebControls" TagPrefix="tmm" %>
<%@ Register Assembly="Selvivik.TellMeMore.WebControls" Namespace="Selvivik.TellMeMore.WebControls.Learning" TagPrefix="tmmLearning" %>
<%@ Register Assembly="Selvivik.Web.WebControls" Namespace="Selvivik.Web.WebControls" TagPrefix="awc" %>
 <div id="<%= ClientID %>" class="videoQuestions">
     <tmm:TooltipControl ID="tootipOnButton" runat="server" />
    
       <div class="learningTop">
        <h2 class="activity">
            <asp:Label ID="lblTitle" runat="server" />
        </h2>
            <tmmUc:Toolbar ID="tmmToolbar" runat="server" Buttons="Help,Restart,Sound" />
  
   
    <div class="chronometer">
    </div>
          <div class="instruction" id="instructionArea"> 
            <h2>
                <awc:SelvivikLabel ID="lblInstruction" runat="server" /><span></span>
            </h2>
            <tmm:ScreenHelperControl ID="screenHelper" runat="server" />
        </div>
         <tmmLearning:ActivityInformation ID="activityInformation" runat="server" />
         </div>
        
    <div class="contentArea videoQuestions">
        <asp:Panel ID="pnlSubActivity" runat="server" />
    </div>
 
   
 </div>
