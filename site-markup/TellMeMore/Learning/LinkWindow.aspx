<%@ Page Language="C#" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.TellMeMore.Learning.LinkWindow" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="smMain" runat="server" />
        <asp:Panel ID="upContainer" runat="server">
            <tmmweb:TrainingPageControl ID="TrainingPageControl" runat="server" />
        </asp:Panel>
        <asp:PlaceHolder ID="phActiviX" runat="server" />
    </form>
</body>
</html>
