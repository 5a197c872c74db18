<%@ Control Language="C#" AutoEventWireup="true" Inherits="Selvivik.TellMeMore.Web.SystemManagement.WorkshopUserControl" %>
