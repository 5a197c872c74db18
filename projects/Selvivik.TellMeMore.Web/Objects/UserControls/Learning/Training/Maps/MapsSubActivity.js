// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Maps.MapsSubActivity.js: client control of
// MapsSubActivityControl (maps and map), registered as Selvivik.Web.WebControls.MapsSubActivity; not in the first
// commit, written from the control and MapsSubActivityProcessor. The maps button (mapsButtonId) opens the maps menu
// (mapsMenuId), whose items call selectMap(id, title); the map (currentMapId at first) is loaded from the processor
// (loadMapEventName, the map's id), whose answer {canvas, layers, title, zooms} is drawn in the map panel: the canvas
// picture (its reference through the medium handler, mediumHandlerUrl) under the layers, each listed in the layer list
// with a box that shows or hides it; the level zoom bar's levels (zooms) scale the map: a level chosen on the bar
// (levelZoomBarId) scales it by that zoom.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.MapsSubActivity = function(element) {
    Selvivik.Web.WebControls.MapsSubActivity.initializeBase(this, [element]);
    this._zoom = 1;
};

Selvivik.Web.WebControls.MapsSubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.MapsSubActivity.callBaseMethod(this, 'initialize');
        var self = this, button = this.$(this._mapsButtonId);
        if (button && this._mapsMenuId) {
            $addHandler(button, 'click', function(e) {
                e.preventDefault();
                Selvivik.Web.WebControls.PopupMenuManager.instance().showMenu(self._mapsMenuId);
            });
        }
        // the single map has no id (its processor gives the map its activity control keeps)
        if (this._currentMapId != null) this.selectMap(this._currentMapId);
    },

    _imageUrl: function(reference) {
        if (!reference) return '';
        if (/^(https?:|\/)/.test(reference)) return reference;
        return this._mediumHandlerUrl + (this._mediumHandlerUrl.indexOf('?') >= 0 ? '&' : '?') + 'quality=1&mediumSubtype=0&extension=jpg&id=' + encodeURIComponent(reference);
    },

    selectMap: function(mapId, title) {
        this._currentMapId = mapId;
        var label = this.$(this._mapTitleLabelId);
        if (label && title) label.innerHTML = title;
        this.callback(this._loadMapEventName, [mapId], this._showMap);
    },

    _showMap: function(map) {
        var panel = this.$(this._mapPanelId), list = this.$(this._layerListId);
        if (!panel || !map) return;
        panel.innerHTML = '';
        panel.style.position = 'relative';
        var canvas = document.createElement('img');
        canvas.src = this._imageUrl(map.canvas);
        canvas.className = 'mapCanvas';
        panel.appendChild(canvas);
        var label = this.$(this._mapTitleLabelId);
        if (label && map.title) label.innerHTML = map.title;
        // the layer list also holds the maps button and the title: only the former layers' entries go
        var entries = list ? list.getElementsByTagName('dd') : [];
        while (entries.length) list.removeChild(entries[0]);
        var layers = map.layers || [];
        for (var i = 0; i < layers.length; i++) {
            var layer = document.createElement('div');
            layer.className = 'mapLayer';
            layer.style.position = 'absolute';
            layer.style.left = '0';
            layer.style.top = '0';
            var content = layers[i];
            if (typeof(content) == 'string') {
                layer.innerHTML = '<img src="' + this._imageUrl(content) + '" alt="" />';
            } else if (content) {
                for (var key in content) {
                    var value = content[key];
                    if (typeof(value) == 'string' && value) {
                        var item = document.createElement('span');
                        item.innerHTML = value;
                        layer.appendChild(item);
                    }
                }
            }
            panel.appendChild(layer);
            if (list) {
                var entry = document.createElement('dd'), box = document.createElement('input');
                box.type = 'checkbox';
                box.checked = true;
                $addHandler(box, 'click', Function.createCallback(function(e, l) { l.style.display = e.target.checked ? 'block' : 'none'; }, layer));
                entry.appendChild(box);
                entry.appendChild(document.createTextNode(' ' + (i + 1)));
                list.appendChild(entry);
            }
        }
        this._zooms = map.zooms || [];
        // the level zoom bar's levels are the map's zooms
        var zoomBar = $find(this._levelZoomBarId);
        if (zoomBar) {
            zoomBar.set_maxLevel(Math.max(this._zooms.length - 1, 0));
            if (!this._zoomHandler) zoomBar.add_levelChanged(this._zoomHandler = Function.createDelegate(this, function(bar) { this.setZoom(this._zooms[bar.get_level()]); }));
        }
        this.setZoom(this._zoom);
    },

    setZoom: function(zoom) {
        this._zoom = zoom || 1;
        var panel = this.$(this._mapPanelId);
        if (panel) {
            panel.style.transform = 'scale(' + this._zoom + ')';
            panel.style.transformOrigin = '0 0';
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.MapsSubActivity, ['mediumHandlerUrl', 'toolTipTitle', 'separator',
    'modeType', 'currentMapId', 'mapsMenuId', 'mapsButtonId', 'mapTitleLabelId', 'layerListId', 'miniMapPanelId',
    'zoomBarPanelId', 'levelZoomBarId', 'visibleAreaPanelId', 'mapPanelId', 'miniVisibleAreaPanelId', 'loadMapEventName']);
Selvivik.Web.WebControls.MapsSubActivity.registerClass('Selvivik.Web.WebControls.MapsSubActivity', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
