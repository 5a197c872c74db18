<%@ Page Language="C#" Inherits="TestServer.ServicePage" %><%-- test server stand-in: see App_Code/TestServer.cs --%>
