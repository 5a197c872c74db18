<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="MapsSubActivityControl.ascx.cs" Inherits="Selvivik.TellMeMore.Web.Learning.MapsSubActivityControl" %>
<%@ Register Assembly="Selvivik.Web.WebControls" Namespace="Selvivik.Web.WebControls" TagPrefix="selvivik" %>

<div id="<%= ClientID %>" class="contentArea">
    <selvivik:PopupMenu ID="menuMaps" runat="server" CssClass="mapsMenu" />
    <div class="mapSelection">
        <dl class="options" id="lstLayers" runat="server">
            <selvivik:SelvivikButton runat="server" CssClass="mapsButton" ID="btnMaps" />
            <dt class="title" id="lblTitle" runat="server"></dt>
        </dl>
        <div class="minMap" id="pnlMiniMap" runat="server">
            <div class="miniMapArea" id="pnlMiniVisibleArea" runat="server"></div>
        </div>
    </div>
    <div class="zoomControl" id="pnlZoomBar" runat="server">
        <selvivik:ZoomBar ID="zoombarLevel" runat="server" CssClass="zoomBar" />
    </div>
    <div class="mapArea" id="pnlVisibleArea" runat="server">
        <div class="map" id="pnlMap" runat="server"></div>
    </div>
</div>
