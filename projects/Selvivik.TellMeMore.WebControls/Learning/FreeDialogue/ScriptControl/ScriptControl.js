// Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.ScriptControl.ScriptControl.js: client control of ScriptControl
// (the script of a free dialogue: its situation, what the characters and the narrator said and the pupil's
// recordings), registered as Selvivik.TellMeMore.WebControls.Learning.ScriptControl; not in the first commit, written
// from the control and its item templates. setItems(items) writes the ScriptItems (ItemType context, machine, system
// or avatar; ImageUrl, Text, AudioUrl, Curves) from the template of their type (contextTemplate, machineTemplate,
// systemTemplate, avatarTemplate, filled at #itemId#, #itemTopBorderId#, #itemBottomBorderId#, #soundId#, #imageId#,
// #imageValue#, #itemValue#, #flashContainerId#); a recording's curves are drawn in its container (SoundCurves, in
// curveColor). select(index) marks the item played (the active and normal classes of its type and borders); a click
// on an item's sound raises "itemClick" with { index, item }.
Type.registerNamespace('Selvivik.TellMeMore.WebControls.Learning');

Selvivik.TellMeMore.WebControls.Learning.ScriptControl = function(element) {
    Selvivik.TellMeMore.WebControls.Learning.ScriptControl.initializeBase(this, [element]);
    this._items = [];
};

Selvivik.TellMeMore.WebControls.Learning.ScriptControl.prototype = {
    _itemId: function(index) {
        return this.get_element().id + '_' + index;
    },

    _css: function(type, active) {
        var css = {
            avatar: [this._activeAvatarItemCss, this._normalAvatarItemCss],
            machine: [this._activeMachineItemCss, this._normalMachineItemCss],
            context: [this._activeContextItemCss, this._normalContextItemCss],
            system: [this._activeVoiceoverItemCss, this._normalVoiceoverItemCss]
        }[type] || ['', ''];
        return css[active ? 0 : 1] || '';
    },

    setItems: function(items) {
        this._items = items || [];
        var element = this.get_element(), list = $get(element.id + '_items');
        if (!list) {
            list = document.createElement('div');
            list.id = element.id + '_items';
            element.appendChild(list);
        }
        var templates = { avatar: this._avatarTemplate, machine: this._machineTemplate, context: this._contextTemplate, system: this._systemTemplate };
        var html = [];
        for (var i = 0; i < this._items.length; i++) {
            var item = this._items[i], id = this._itemId(i), fill = [
                [this._itemIdTemplate, id], [this._itemTopBorderIdTemplate, id + '_t'], [this._itemBottomBorderIdTemplate, id + '_b'],
                [this._soundIdTemplate, id + '_s'], [this._imageIdTemplate, id + '_i'], [this._imageValueTemplate, item.ImageUrl || ''],
                [this._flashContainerIdTemplate, id + '_f'], [this._itemValueTemplate, item.Text || '']];
            var text = templates[item.ItemType] || this._systemTemplate;
            for (var j = 0; j < fill.length; j++) text = text.split(fill[j][0]).join(fill[j][1]);
            html.push(text);
        }
        list.innerHTML = html.join('');
        for (i = 0; i < this._items.length; i++) {
            var sound = $get(this._itemId(i) + '_s');
            if (sound) {
                sound.className = (this._items[i].ItemType == this._contextType ? this._normalContextAudioCss : this._items[i].AudioUrl ? this._normalAudioCss : this._disableAudioCss) || '';
                $addHandler(sound, 'click', Function.createDelegate(this, (function(index) {
                    return function(e) {
                        e.preventDefault();
                        var handler = this.get_events().getHandler('itemClick');
                        if (handler) handler(this, { index: index, item: this._items[index] });
                    };
                })(i)));
            }
            var curves = this._items[i].Curves, container = $get(this._itemId(i) + '_f');
            if (curves && container && window.Selvivik && Selvivik.TellMeMore.Controls && Selvivik.TellMeMore.Controls.WebComponents.SoundCurves) {
                Selvivik.TellMeMore.Controls.WebComponents.SoundCurves.draw(container, curves.join(';'), '#' + (this._curveColor || '336699'));
            }
        }
        this.select(-1);
    },

    getItems: function() {
        return this._items;
    },

    select: function(index) {
        this._selectedIndex = index;
        for (var i = 0; i < this._items.length; i++) {
            var id = this._itemId(i), item = $get(id), top = $get(id + '_t'), bottom = $get(id + '_b');
            if (item) item.className = this._css(this._items[i].ItemType, i == index);
            if (top) top.className = i == index ? this._itemTopBorderCurrentCss : this._itemTopBorderNormalCss;
            if (bottom) bottom.className = i == index ? this._itemBottomBorderCurrentCss : this._itemBottomBorderNormalCss;
        }
    },

    show: function() {
        this.get_element().style.display = 'block';
    },

    hide: function() {
        this.get_element().style.display = 'none';
    },

    add_itemClick: function(handler) { this.get_events().addHandler('itemClick', handler); }
};

Selvivik.Web.WebControls.addProperties(Selvivik.TellMeMore.WebControls.Learning.ScriptControl, ['selectedContextAudioCss',
    'disableContextAudioCss', 'normalContextAudioCss', 'selectedAudioCss', 'disableAudioCss', 'normalAudioCss',
    'activeMachineItemCss', 'normalMachineItemCss', 'activeContextItemCss', 'normalContextItemCss', 'activeVoiceoverItemCss',
    'normalVoiceoverItemCss', 'activeAvatarItemCss', 'normalAvatarItemCss', 'itemTopBorderCurrentCss', 'itemTopBorderNormalCss',
    'itemBottomBorderCurrentCss', 'itemBottomBorderNormalCss', 'itemIdTemplate', 'itemTopBorderIdTemplate',
    'itemBottomBorderIdTemplate', 'soundIdTemplate', 'imageIdTemplate', 'itemValueTemplate', 'imageValueTemplate',
    'avatarTemplate', 'contextTemplate', 'machineTemplate', 'systemTemplate', 'scriptItemContainerId',
    'flashContainerIdTemplate', 'flashPath', 'avatarType', 'machineType', 'contextType', 'display', 'curveColor']);
Selvivik.TellMeMore.WebControls.Learning.ScriptControl.registerClass('Selvivik.TellMeMore.WebControls.Learning.ScriptControl', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
