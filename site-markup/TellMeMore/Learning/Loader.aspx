<%@ Page Language="C#" Theme="Default" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.TellMeMore.Learning.Loader" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="smMain" runat="server" />
        <asp:PlaceHolder ID="plhContentTop" runat="server" />
        <asp:PlaceHolder ID="plhContainer" runat="server" />
        <asp:PlaceHolder ID="plhContentBottom" runat="server" />
    </form>
</body>
</html>
