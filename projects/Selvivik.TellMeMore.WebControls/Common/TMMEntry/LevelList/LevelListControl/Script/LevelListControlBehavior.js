// Selvivik.TellMeMore.WebControls.Common.TMMEntry.LevelList.LevelListControl.Script.LevelListControlBehavior.js:
// client control of LevelListControl (the level list of the level declaration); not in the first commit, written
// from the control. A click on a level's box (onRadioButtonClick) fills the hidden field (postValueInputId) that the
// control reads back: when levels are to be activated (countOfToActivate > 0) the chosen level numbers joined by
// separatorKey, at most countOfToActivate of them, otherwise the index of the one chosen level. A chosen level's item
// takes the class cssToActivate, and its title and description (levelTitles, levelDescriptions, joined by separatorKey)
// go into the elements titleElementId and descriptionElementId.
Type.registerNamespace('Selvivik.TellMeMore.WebControls');

Selvivik.TellMeMore.WebControls.LevelListControlBehavior = function(element) {
    Selvivik.TellMeMore.WebControls.LevelListControlBehavior.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.LevelListControlBehavior.prototype = {
    onRadioButtonClick: function(e) {
        var source = e.target || e.srcElement;
        var boxes = this.get_element().getElementsByTagName('input');
        var checkboxes = [];
        for (var i = 0; i < boxes.length; i++) {
            if (boxes[i].type == 'checkbox') {
                checkboxes.push(boxes[i]);
            }
        }
        var multiple = this._countOfToActivate > 0;
        var checkedCount = 0;
        for (var i = 0; i < checkboxes.length; i++) {
            if (!multiple && checkboxes[i] !== source) {
                checkboxes[i].checked = false;
            }
            checkedCount += checkboxes[i].checked ? 1 : 0;
        }
        // A box beyond the count of levels to activate stays unchecked.
        if (multiple && checkedCount > this._countOfToActivate) {
            source.checked = false;
        }
        var chosen = [];
        for (var i = 0; i < checkboxes.length; i++) {
            var box = checkboxes[i];
            if (box.checked) {
                chosen.push(multiple ? box.value : String(i));
            }
            var cssClass = (this._cssToActivate || '').replace(/^\s+/, '');
            if (cssClass && box.checked) {
                Sys.UI.DomElement.addCssClass(box.parentNode, cssClass);
            } else if (cssClass) {
                Sys.UI.DomElement.removeCssClass(box.parentNode, cssClass);
            }
        }
        var index = Array.indexOf(checkboxes, source);
        var title = $get(this._titleElementId), description = $get(this._descriptionElementId);
        if (source.checked && title) {
            title.innerHTML = (this._levelTitles || '').split(this._separatorKey)[index] || '';
        }
        if (source.checked && description) {
            description.innerHTML = (this._levelDescriptions || '').split(this._separatorKey)[index] || '';
        }
        var hidden = $get(this._postValueInputId);
        if (hidden) {
            hidden.value = chosen.join(multiple ? this._separatorKey : '');
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.LevelListControlBehavior, ['countOfToActivate', 'countOfLevel',
    'separatorKey', 'titleElementId', 'descriptionElementId', 'levelTitles', 'levelDescriptions', 'cssToActivate', 'postValueInputId',
    'selectedLevelIndex']);
Selvivik.TellMeMore.WebControls.LevelListControlBehavior.registerClass('Selvivik.TellMeMore.WebControls.LevelListControlBehavior', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
