<%@ Page Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.RedirectDocumentation" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="form1" runat="server">
        <asp:Label ID="labMessage" runat="server" />
    </form>
</body>
</html>
