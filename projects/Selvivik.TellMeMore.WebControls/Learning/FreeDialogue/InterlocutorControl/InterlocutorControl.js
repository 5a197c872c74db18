// Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.InterlocutorControl.InterlocutorControl.js: client control of
// InterlocutorControl (the character who speaks to the pupil in a free dialogue), registered as
// Selvivik.TellMeMore.WebControls.Learning.InterlocutorControl; not in the first commit, written from the control and
// its template. setInterlocutor(image, roleName, userName) shows the character (interlocutorImageId, roleNameId,
// userNameId), setActive(active) marks it speaking (activeCss) or listening (inactiveCss), show() and hide().
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.InterlocutorControl = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.InterlocutorControl.initializeBase(this, [element]);
};

Selvivik.TellMeMore.WebControls.Learning.InterlocutorControl.prototype = {
    setInterlocutor: function(image, roleName, userName) {
        var picture = $get(this._interlocutorImageId), role = $get(this._roleNameId), name = $get(this._userNameId);
        if (picture && image) picture.src = image;
        if (role) role.innerHTML = roleName || '';
        if (name) name.innerHTML = userName || '';
        this._interlocutorImage = image;
        this._roleName = roleName;
        this._userName = userName;
    },

    setActive: function(active) {
        this.get_element().className = active ? this._activeCss : this._inactiveCss;
    },

    show: function() {
        this.get_element().style.display = 'block';
    },

    hide: function() {
        this.get_element().style.display = 'none';
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.InterlocutorControl, ['roleNameId', 'userNameId',
    'interlocutorImageId', 'nameContainerId', 'roleName', 'userName', 'interlocutorImage', 'activeCss', 'inactiveCss']);
Selvivik.TellMeMore.WebControls.Learning.InterlocutorControl.registerClass('Selvivik.TellMeMore.WebControls.Learning.InterlocutorControl', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
