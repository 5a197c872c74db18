<%@ Page Language="C#" Inherits="TestServer.TestPage" %><%-- test server stand-in: see App_Code/TestServer.cs --%>
