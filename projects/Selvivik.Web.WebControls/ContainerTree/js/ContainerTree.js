// Selvivik.Web.WebControls.ContainerTree.js.ContainerTree.js: client control of ContainerTree; not in the first
// commit, written from the control and its templates: each node is "<NodeId>" with its title "<NodeId>_title" and its
// child nodes "<NodeId>_nodes". With allowExpanded a click on a title opens or folds the node's children; expandedAll
// opens every node at the start; selectedNodeExpandedAndOthersFolded folds the node's siblings when it opens.
Type.registerNamespace('Selvivik.Web.WebControls');

Selvivik.Web.WebControls.ContainerTree = function(element) {
    Selvivik.Web.WebControls.ContainerTree.initializeBase(this, [element]);
};

Selvivik.Web.WebControls.ContainerTree.prototype = {
    initialize: function() {
        Selvivik.Web.WebControls.ContainerTree.callBaseMethod(this, 'initialize');
        var divs = this.get_element().getElementsByTagName('div');
        for (var i = 0; i < divs.length; i++) {
            var id = divs[i].id;
            if (!id || id.length < 7 || id.substr(id.length - 6) != '_title') {
                continue;
            }
            var children = $get(id.substr(0, id.length - 6) + '_nodes');
            if (!children) {
                continue;
            }
            if (this._expandedAll) {
                children.style.display = 'block';
            }
            if (this._allowExpanded) {
                $addHandler(divs[i], 'click', Function.createCallback(Function.createDelegate(this, this._onTitleClick), children));
            }
        }
    },

    dispose: function() {
        var divs = this.get_element().getElementsByTagName('div');
        for (var i = 0; i < divs.length; i++) {
            $clearHandlers(divs[i]);
        }
        Selvivik.Web.WebControls.ContainerTree.callBaseMethod(this, 'dispose');
    },

    _onTitleClick: function(e, children) {
        var open = children.style.display == 'none';
        if (open && this._selectedNodeExpandedAndOthersFolded) {
            var siblings = children.parentNode.parentNode.childNodes;
            for (var i = 0; i < siblings.length; i++) {
                var other = siblings[i].id ? $get(siblings[i].id + '_nodes') : null;
                if (other && other !== children) {
                    other.style.display = 'none';
                }
            }
        }
        children.style.display = open ? 'block' : 'none';
    }
};

Selvivik.Web.WebControls.addProperties(Selvivik.Web.WebControls.ContainerTree, ['expandedAll', 'allowExpanded',
    'selectedNodeExpanded', 'selectedNodeExpandedAndOthersFolded', 'itemIdArray']);
Selvivik.Web.WebControls.ContainerTree.registerClass('Selvivik.Web.WebControls.ContainerTree', Selvivik.Web.WebControls.ControlBase);

if (typeof(Sys) !== 'undefined') Sys.Application.notifyScriptLoaded();
