<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="Toolbar.ascx.cs" Inherits="Selvivik.TellMeMore.Web.Learning.Toolbar" %>
<%@ Register TagPrefix="aur" Namespace="Selvivik.Web.WebControls" Assembly="Selvivik.Web.WebControls" %>
<%@ Register TagPrefix="tmm" Namespace="Selvivik.TellMeMore.WebControls.Learning" Assembly="Selvivik.TellMeMore.WebControls" %>

<div class="toolPanel">
  <ul class="toolBar">
    <asp:PlaceHolder ID="plhMain" runat="server"><asp:PlaceHolder ID="plhScript" runat="server" Visible="false">
        <li><aur:SelvivikButton ID="tmmScript" runat="server" /></li>
        <li><aur:SelvivikButton ID="tmmScriptArrow" runat="server" /></li>
    </asp:PlaceHolder><asp:PlaceHolder ID="plhTranslation" runat="server" Visible="false">
        <li><tmm:TranslationButton ID="tmmTranslation" runat="server" /></li>
        <li><aur:SelvivikButton ID="tmmTranslationArrow" runat="server" /></li>
    </asp:PlaceHolder><asp:PlaceHolder ID="plhPedagogicalTools" runat="server" Visible="false">
        <li><aur:SelvivikButton ID="tmmPedagogicalTools" runat="server" /></li>
        <li><aur:SelvivikButton ID="tmmPedagogicalToolsArrow" runat="server" /></li>
    </asp:PlaceHolder><asp:PlaceHolder ID="plhVideoSupport" runat="server" Visible="false">
        <li><aur:SelvivikButton ID="tmmVideoSupport" runat="server" /></li>
        <li><aur:SelvivikButton ID="tmmVideoSupportArrow" runat="server" /></li>
    </asp:PlaceHolder></asp:PlaceHolder>
  </ul>
</div>
