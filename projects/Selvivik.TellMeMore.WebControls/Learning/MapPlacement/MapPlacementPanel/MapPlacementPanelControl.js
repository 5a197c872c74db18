// Selvivik.TellMeMore.WebControls.Learning.MapPlacement.MapPlacementPanel.MapPlacementPanelControl.js: client control of
// MapPlacementPanel, registered as Selvivik.TellMeMore.WebControls.Learning.MapPlacementPanelControl; not in the first
// commit, written from the control. A DragAndDropPanelBehavior that is either the source place of one name
// (isSourcePanel) or a place on the map beside its spot (tagPosition: leftHigh, rightHigh, leftLow or rightLow, the
// corner of the spot it stands at, given as a class of the panel); getItem() gives the name it holds (its
// MapPlacementItemControl) or null.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.MapPlacementPanelControl = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.MapPlacementPanelControl.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.MapPlacementPanelControl.prototype = {
    initialize: function() {
        Selvivik.TellMeMore.WebControls.Learning.MapPlacementPanelControl.callBaseMethod(this, 'initialize');
        if (this._tagPosition) Sys.UI.DomElement.addCssClass(this.get_element(), this._tagPosition);
    },

    getItem: function() {
        var items = this.getItems();
        return items.length ? $find(items[0].id) : null;
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.MapPlacementPanelControl, ['isSourcePanel', 'tagPosition']);
Selvivik.TellMeMore.WebControls.Learning.MapPlacementPanelControl.registerClass('Selvivik.TellMeMore.WebControls.Learning.MapPlacementPanelControl', Selvivik.Web.WebControls.DragAndDropPanelBehavior);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
