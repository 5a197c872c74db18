<%@ Page Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.TellMeMore.SystemManagement.TMMEntry.LevelDeclaration" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
