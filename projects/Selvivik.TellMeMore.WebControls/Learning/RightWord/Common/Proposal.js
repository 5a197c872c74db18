// Selvivik.TellMeMore.WebControls.Learning.RightWord.Common.Proposal.js: client base of the right-word proposals
// (Proposal), registered as Selvivik.TellMeMore.WebControls.Learning.RightWord.Proposal; not in the first commit,
// written from the control. A proposal knows its group (groupId) and its index, is selected or not (selectItemCss /
// unselectItemCss), enabled or not, and shows a state class after a correction (mark: 'good', 'bad', 'solution').
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning.RightWord');

Selvivik.TellMeMore.WebControls.Learning.RightWord.Proposal = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.RightWord.Proposal.initializeBase(this, [element]);
    this._enable = true;
};

Selvivik.TellMeMore.WebControls.Learning.RightWord.Proposal.prototype = {
    getGroup: function() {
        return this._groupId ? $find(this._groupId) : null;
    },

    // Called by the user's choice: the group unselects the others and tells its listeners.
    choose: function() {
        if (!this._enable) return;
        var group = this.getGroup();
        if (group) {
            group.selectItem(this);
        } else {
            this.select(true);
        }
    },

    select: function(selected) {
        this._isSelected = selected;
        var element = this.get_element();
        if (this._selectItemCss) Sys.UI.DomElement.removeCssClass(element, this._selectItemCss);
        if (this._unselectItemCss) Sys.UI.DomElement.removeCssClass(element, this._unselectItemCss);
        var css = selected ? this._selectItemCss : this._unselectItemCss;
        if (css) Sys.UI.DomElement.addCssClass(element, css);
    },

    setEnable: function(enable) {
        this._enable = enable;
    },

    // The state class of a correction: 'good', 'bad', 'solution' or null for none.
    mark: function(state) {
        var element = this.get_element();
        var names = ['good', 'bad', 'solution'];
        for (var i = 0; i < names.length; i++) {
            Sys.UI.DomElement.removeCssClass(element, names[i]);
            var own = this['_' + names[i] + 'Css'];
            if (own) Sys.UI.DomElement.removeCssClass(element, own);
        }
        this._state = state;
        if (state) {
            Sys.UI.DomElement.addCssClass(element, state);
            if (this['_' + state + 'Css']) Sys.UI.DomElement.addCssClass(element, this['_' + state + 'Css']);
        }
    },

    getText: function() {
        var element = this.get_element();
        return element.textContent || element.innerText || '';
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.RightWord.Proposal, ['groupId', 'index',
    'isSelected', 'selectItemCss', 'unselectItemCss', 'enable', 'state']);
Selvivik.TellMeMore.WebControls.Learning.RightWord.Proposal.registerClass('Selvivik.TellMeMore.WebControls.Learning.RightWord.Proposal', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
