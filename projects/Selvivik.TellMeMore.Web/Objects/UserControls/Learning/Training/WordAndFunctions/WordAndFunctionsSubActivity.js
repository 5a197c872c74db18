// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.WordAndFunctions.WordAndFunctionsSubActivity.js: client control of
// WordAndFunctionsSubActivityControl, registered as Selvivik.Web.WebControls.WordAndFunctionsSubActivityControl; not in the first commit,
// written from the control and WordAndFunctionsSubActivityProcessor. The words (the read area's spans or divs: wordBlockIdPrefix + "-" + the sentence's id) are
// sorted into the functions' boxes (categoryBoxIds): a word clicked is taken, a box clicked then receives it, or a word
// is dragged onto a box (a word in a box clicked goes back to the words). The confirm button sends the boxes
// (correctUserAnswer: the sub-activity's index, each box's id followed by its words' ids joined by ',', the boxes by ';'); the processor's {isCorrect,
// content} marks each word placed right or wrong; the solution button puts the words in their boxes (getSolution, same
// arguments: {content}, the boxes as they are sent). The number of words left is shown in the statistic bar (remainNumberContent, {0}).
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.WordAndFunctionsSubActivityControl = function(element) {
    Selvivik.Web.WebControls.WordAndFunctionsSubActivityControl.initializeBase(this, [element]);
    this._taken = null;
};

Selvivik.Web.WebControls.WordAndFunctionsSubActivityControl.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.WordAndFunctionsSubActivityControl.callBaseMethod(this, 'initialize');
        var self = this, body = this.$(this._bodyId) || document.body;
        this._words = [];
        var divs = body.getElementsByTagName('*'), prefix = this._wordBlockIdPrefix + '-';
        for (var i = 0; i < divs.length; i++) {
            if (divs[i].id && divs[i].id.indexOf(prefix) == 0) this._words.push(divs[i]);
        }
        this._home = this._words.length ? this._words[0].parentNode : null;
        // A word of the list is also dragged with the mouse onto a box (DragAndDropBehavior, the boxes its containers),
        // which receives it at its end as by clicks (no word stays taken); a click that ends the drag (no press of its
        // own) is not taken as one.
        var drag = $create(Selvivik.Web.WebControls.DragAndDropBehavior, { allContainerId: (this._categoryBoxIds || '').replace(/,/g, '|') },
            { dropped: function() {
                self._dropped = true;
                if (self._taken) Sys.UI.DomElement.removeCssClass(self._taken, 'selected');
                self._taken = null;
                self._count();
            } }, null, body);
        for (var j = 0; j < this._words.length; j++) {
            $addHandler(this._words[j], 'click', Function.createCallback(function(e, word) { e.stopPropagation(); if (!self._dropped) self._onWord(word); }, this._words[j]));
            $addHandler(this._words[j], 'mousedown', Function.createCallback(function(e, word) {
                self._dropped = false;
                if (!self._finished && e.button == 0 && word.parentNode == self._home) drag.startDrag(word, e);
            }, this._words[j]));
        }
        var boxes = this._boxes();
        for (var k = 0; k < boxes.length; k++) {
            $addHandler(boxes[k], 'click', Function.createCallback(function(e, box) { self._onBox(box); }, boxes[k]));
        }
        this.onButtonClick(this._confirmButtonId, this.confirm);
        this.onButtonClick(this._solutionButtonId, this.showSolution);
        this._count();
    },

    _boxes: function() {
        var ids = this._categoryBoxIds ? this._categoryBoxIds.split(',') : [], boxes = [];
        for (var i = 0; i < ids.length; i++) if ($get(ids[i])) boxes.push($get(ids[i]));
        return boxes;
    },

    _onWord: function(word) {
        if (this._finished) return;
        if (word.parentNode != this._home && this._home) {
            this._home.appendChild(word);
            this._count();
            return;
        }
        if (this._taken) Sys.UI.DomElement.removeCssClass(this._taken, 'selected');
        this._taken = word;
        Sys.UI.DomElement.addCssClass(word, 'selected');
    },

    _onBox: function(box) {
        if (!this._taken || this._finished) return;
        Sys.UI.DomElement.removeCssClass(this._taken, 'selected');
        box.appendChild(this._taken);
        this._taken = null;
        this._count();
    },

    _count: function() {
        var left = 0;
        for (var i = 0; i < this._words.length; i++) if (this._words[i].parentNode == this._home) left++;
        var bar = this.$(this._statisticBarId);
        if (bar && this._remainNumberContent) bar.innerHTML = this._remainNumberContent.replace('{0}', left);
    },

    getUserInput: function() {
        var boxes = this._boxes(), groups = [];
        for (var i = 0; i < boxes.length; i++) {
            var items = [boxes[i].id], divs = boxes[i].getElementsByTagName('*');
            for (var j = 0; j < divs.length; j++) if (Array.indexOf(this._words, divs[j]) >= 0) items.push(divs[j].id);
            groups.push(items.join(','));
        }
        return groups.join(';');
    },

    // The correction: pairs "sentence id,1 or 0" (in the right box or not), marked on the words.
    _mark: function(content) {
        var parts = (content || '').split(',');
        for (var i = 0; i + 1 < parts.length; i += 2) {
            this.markElement($get(this._wordBlockIdPrefix + '-' + parts[i]), parts[i + 1] == '1' ? 'good' : 'bad');
        }
    },

    // The solution: each group "box id,sentence id,…" (groups joined by ';') puts its words in its box.
    _place: function(content) {
        var groups = (content || '').split(';');
        for (var i = 0; i < groups.length; i++) {
            var ids = groups[i].split(','), box = $get('categoryBox' + ids[0]);
            for (var j = 1; j < ids.length; j++) {
                var word = $get(this._wordBlockIdPrefix + '-' + ids[j]);
                if (box && word) box.appendChild(word);
                this.markElement(word, 'solution');
            }
        }
        this._count();
    },

    confirm: function() {
        this.correctUserAnswer([this.getSubActivityDataIndex(), this.getUserInput()], function(result) {
            if (!result) return;
            this._mark(result.content);
            if (result.isCorrect) this._finished = true;
        });
    },

    showSolution: function() {
        this.getSolution([this.getSubActivityDataIndex(), this.getUserInput()], function(result) {
            if (!result) return;
            this._finished = true;
            this._place(result.content);
        });
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.WordAndFunctionsSubActivityControl, ['remainNumberContent', 'bodyId', 'arrowAreaID',
    'solutionButtonId', 'confirmButtonId', 'readAreaId', 'statisticBarId', 'wordBlockIdPrefix', 'totalWordAmount',
    'categoryBoxIds', 'toolbarID']);
Selvivik.Web.WebControls.WordAndFunctionsSubActivityControl.registerClass('Selvivik.Web.WebControls.WordAndFunctionsSubActivityControl', Selvivik.Web.WebControls.SubActivityControlBase);

// The themes variant (WordAndThemesSubActivityControl, registered as Selvivik.Web.WebControls.WordAndThemesSubActivityControl)
// works the same way: its words are the read area's divs, its boxes the themes', and WordAndThemesSubActivityProcessor
// answers in the same forms. This file is embedded under its resource name (…WordAndThemes.WordAndThemesSubActivity.js) too.
Selvivik.Web.WebControls.WordAndThemesSubActivityControl = function(element) {
    Selvivik.Web.WebControls.WordAndThemesSubActivityControl.initializeBase(this, [element]);
};
Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.WordAndThemesSubActivityControl, ['headerToolBarID', 'extraNumberContent']);
Selvivik.Web.WebControls.WordAndThemesSubActivityControl.registerClass('Selvivik.Web.WebControls.WordAndThemesSubActivityControl', Selvivik.Web.WebControls.WordAndFunctionsSubActivityControl);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
