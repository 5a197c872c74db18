/*
 * Builds a role-playing video support control with a title label, a video player, a script-list
 * panel and a sound player, placed in fixed HTML. FrameworkInitialize runs the base setup, then
 * BuildControlTree adds the four children and registers RenderContent as the render delegate. Each
 * factory method stores its control in a base-class field before returning it, so the code-behind
 * works with the same instances that are rendered. RenderContent places the children by index and
 * also uses base members for the video container id and the two link labels.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.Controls.WebComponents;
using Selvivik.TellMeMore.Web.Learning;

namespace ASP
{
    public class objects_usercontrols_learning_training_roleplaying_roleplayingvideosupport_roleplayingvideosupportsubactivity_ascx : RolePlayingVideoSupportSubActivity
    {
        private static bool initialized;

        public objects_usercontrols_learning_training_roleplaying_roleplayingvideosupport_roleplayingvideosupportsubactivity_ascx()
        {
            // This virtual path is the folder that relative URLs in this control resolve against.
            AppRelativeVirtualPath = "~/Objects/UserControls/Learning/Training/RolePlaying/RolePlayingVideoSupport/RolePlayingVideoSupportSubActivity.ascx";
            if (!initialized)
            {
                initialized = true;
            }
        }

        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            BuildControlTree();
        }

        private void BuildControlTree()
        {
            // The order here fixes the indexes used in RenderContent: title 0, video 1, script
            // panel 2, sound 3.
            IParserAccessor parser = this;
            parser.AddParsedSubObject(CreateTitleLabel());
            parser.AddParsedSubObject(CreateVideoPlayer());
            parser.AddParsedSubObject(CreateScriptListPanel());
            parser.AddParsedSubObject(CreateSoundPlayer());
            // RenderContent is converted to a RenderMethod delegate. After this call, the
            // control's output comes only from that method, not from default child rendering.
            SetRenderMethodDelegate(RenderContent);
        }

        private Label CreateTitleLabel()
        {
            Label label = new Label();
            // The field is assigned before the skin and ID, so the base class and the tree share
            // this label instance.
            lbTitle = label;
            label.ApplyStyleSheetSkin(Page);
            label.ID = "lbTitle";
            return label;
        }

        private VideoPlayerCtrl CreateVideoPlayer()
        {
            VideoPlayerCtrl player = new VideoPlayerCtrl();
            VideoPlayerCtrl1 = player;
            player.ApplyStyleSheetSkin(Page);
            player.ID = "VideoPlayerCtrl1";
            return player;
        }

        private Panel CreateScriptListPanel()
        {
            Panel panel = new Panel();
            pnlScriptList = panel;
            panel.ApplyStyleSheetSkin(Page);
            panel.ID = "pnlScriptList";
            ((IAttributeAccessor)panel).SetAttribute("class", "roleArea");
            ((IParserAccessor)panel).AddParsedSubObject(new LiteralControl("\r\n         "));
            return panel;
        }

        private SoundPlayerCtrl CreateSoundPlayer()
        {
            SoundPlayerCtrl player = new SoundPlayerCtrl();
            tmmSoundPlayer = player;
            player.ApplyStyleSheetSkin(Page);
            player.ID = "tmmSoundPlayer";
            return player;
        }

        private void RenderContent(HtmlTextWriter writer, Control container)
        {
            // The container is this control, because the delegate was registered on this control.
            // The indexes below are those set by BuildControlTree.
            ControlCollection children = container.Controls;

            // The hidden div and the ids VideoSupport, VideoContainer, ScriptList and
            // SoundContainer are fixed literals, not ClientID-based, so two of these controls on
            // one page repeat the same ids.
            writer.Write("\r\n<div id=\"nowaitingEvents\" value=\"rpgChangeEventName\" style=\"display:none\"></div>\r\n<div id=\"");
            writer.Write(ClientID);
            writer.Write("\" class=\"contentArea\">\r\n    <div id=\"VideoSupport\" style=\"display:block\">\r\n         <dl class=\"videoArea\" >\r\n            <dt> ");
            children[0].RenderControl(writer);
            writer.Write("</dt>\r\n            <dd class=\"film\" id=\"");
            // The dd's id comes from the base member VideoContainerId, while the id of the inner
            // video div is a fixed literal.
            writer.Write(VideoContainerId);
            writer.Write("\">\r\n               <div id=\"supportRegionRPG\" class=\"\" style=\"visibility:visible; cursor:pointer; height:372\">\r\n     <div id=\"VideoContainer\" >\r\n            ");
            children[1].RenderControl(writer);
            writer.Write("\r\n     </div>\r\n               </div>\r\n            </dd>\r\n         </dl>\r\n" +
                    "          <div class=\"button\">\r\n          <a id=\"display\" href=\"#\" class=\"normal\"><span>");
            // The "display" link's text comes from lbldisplayscript. Its block, VideoSupport,
            // starts with display:block, so the video view is shown first.
            writer.Write(lbldisplayscript);
            writer.Write("</span></a>\r\n               \r\n                </div>\r\n</div>\r\n\r\n\r\n    <div id=\"ScriptList\" style=\"display:none\" >\r\n      <div class=\"roleArea\">\r\n         ");
            children[2].RenderControl(writer);
            // The script list is hidden at first, and the "hidden" link label comes from
            // lblhiddenscript.
            writer.Write("\r\n         </div>\r\n          <div class=\"button\">\r\n          <a id=\"hidden\" href=\"#\" class=\"normal\"><span>");
            writer.Write(lblhiddenscript);
            writer.Write("</span></a>\r\n              \r\n            </div>\r\n    </div>\r\n    \r\n       <div id=\"SoundContainer\">\r\n        ");
            // The sound player, Controls[3], sits in SoundContainer outside both the video block
            // and the script block, so it is not inside either section the links switch between.
            children[3].RenderControl(writer);
            writer.Write("\r\n    </div>\r\n</div>");
        }
    }
}
