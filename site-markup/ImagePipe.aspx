<%@ Page Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.ImagePipe" %>
<%@ Register TagPrefix="igchart" Namespace="Infragistics.WebUI.UltraWebChart" Assembly="Infragistics2.WebUI.UltraWebChart.v8.3" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body>
    <form id="form1" runat="server">
        <igchart:SecureImagePipe ID="SecureImagePipe1" runat="server" />
    </form>
</body>
</html>
