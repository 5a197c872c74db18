<%@ Page Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.Download" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="form1" runat="server">
        <a href="<%= _serverAddress %>"><%= HttpUtility.HtmlEncode(_serverAddress) %></a>
    </form>
</body>
</html>
