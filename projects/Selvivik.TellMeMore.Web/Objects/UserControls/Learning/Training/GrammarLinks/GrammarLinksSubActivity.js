// Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.GrammarLinks.GrammarLinksSubActivity.js: client
// control of GrammarLinksSubActivityControl, registered as Selvivik.Web.WebControls.GrammarLinksSubActivity; not in the
// first commit, written from the control and GrammarLinksSubActivityProcessor. The explanation shows in the course
// language (panelCourseId) or the interface language (panelInterfaceId); the language buttons (courseId, interfaceId)
// switch between them, and the interface language's text is asked once from the processor
// (grammarPointTranslationEevntName) and written in its panel.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.GrammarLinksSubActivity = function(element) {
    Selvivik.Web.WebControls.GrammarLinksSubActivity.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.GrammarLinksSubActivity.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.GrammarLinksSubActivity.callBaseMethod(this, 'initialize');
        var self = this, course = this.$(this._courseId), inter = this.$(this._interfaceId);
        if (course) $addHandler(course, 'click', function(e) { e.preventDefault(); self.showLanguage(self._courseLan); });
        if (inter) $addHandler(inter, 'click', function(e) { e.preventDefault(); self.showLanguage(self._interfaceLan); });
        this.showLanguage(this._currentLan || this._courseLan);
    },

    showLanguage: function(language) {
        var interfaceShown = language == this._interfaceLan && language != this._courseLan;
        var coursePanel = this.$(this._panelCourseId), interfacePanel = this.$(this._panelInterfaceId);
        if (coursePanel) coursePanel.style.display = interfaceShown ? 'none' : 'block';
        if (interfacePanel) interfacePanel.style.display = interfaceShown ? 'block' : 'none';
        this._currentLan = language;
        if (interfaceShown && interfacePanel && !this._translated) {
            this._translated = true;
            this.callback(this._grammarPointTranslationEevntName, [language], function(result) {
                if (result) interfacePanel.innerHTML = result;
            });
        }
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.GrammarLinksSubActivity, ['grammarLinkExplanation', 'panelInterfaceId',
    'panelCourseId', 'interfaceId', 'courseId', 'currentLan', 'interfaceLan', 'courseLan', 'grammarPointTranslationEevntName']);
Selvivik.Web.WebControls.GrammarLinksSubActivity.registerClass('Selvivik.Web.WebControls.GrammarLinksSubActivity', Selvivik.Web.WebControls.SubActivityControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
