/*
 * Server-side half of a dialogue script panel. It passes a client component its CSS class names,
 * placeholder tokens, item type names and four pre-rendered item templates, and it hosts a
 * sound-curves child control. Each template getter fills one of the item controls at the bottom
 * with the placeholder tokens and renders it through HtmlTemplateUtility. The client therefore
 * receives markup that holds tokens where real ids and values would go, together with the tokens
 * themselves. Properties marked ExtenderControlProperty are the values meant for the client
 * component, named by their ClientPropertyName. OnPreRender registers the control's script
 * descriptors with the ScriptManager.
 */
using System;
using System.Web.UI;
using AjaxControlToolkit;

using Selvivik.Utility;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Controls.WebComponents;
namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// The class attributes name the markup resource used for this control and the client script
    /// type and file that pair with it.
    /// </summary>
    [ToolboxData("<{0}:ScriptControl runat=server></{0}:ScriptControl>")]
    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.ScriptControl.ScriptControl.htm","Selvivik.TellMeMore.WebControls")]
    [ClientScriptResource("Selvivik.TellMeMore.WebControls.Learning.ScriptControl","Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.ScriptControl.ScriptControl.js")]
    public class ScriptControl : AjaxScriptControlBase
    {
        /// <summary>
        /// Placeholder tokens put into the rendered templates in place of real ids and values. Each
        /// token is also published unchanged through a client property, so the markup and the
        /// client side use the same string. Changing a value here changes both at once.
        /// </summary>
        private const string ItemIdTemplateFlag = "#itemId#";
        private const string ItemTopBorderIdTemplateFlag = "#itemTopBorderId#";
        private const string ItemBottomBorderIdTemplateFlag = "#itemBottomBorderId#";
        private const string SoundIdTemplateFlag = "#soundId#";
        private const string ImageIdTemplateFlag = "#imageId#";
        private const string ImageValueTemplateFlag = "#imageValue#";
        private const string ItemValueTemplateFlag = "#itemValue#";
        private const string FlashContainerIdTemplateFlag = "#flashContainerId#";

        public ScriptControl()
        {
            // Created in the constructor and added to Controls at once, so the child is part of
            // the control tree from construction on. The setter is private, so the instance cannot
            // be replaced afterwards.
            this.SoundCurves = new SoundCurvesCtrl();
            this.Controls.Add(this.SoundCurves);
        }

        #region ClientProperties
        /// <summary>
        /// Fixed CSS class names for the current and normal state of each item kind. The getters
        /// below only expose these constants, so the values cannot differ between instances.
        /// </summary>
        private const string CurrentMachineCss = "current";
        private const string NormalMachineCss = "normal";
        
        private const string CurrentContextCss = "curText";
        private const string NormalContextCss = "oriNormalText";

        private const string CurrentVoiceoverCss = "current";
        private const string NormalVoiceoverCss = "normal";

        private const string CurrentAvatarCss = "current";
        private const string NormalAvatarCss = "normal";

        /// <summary>
        /// Normal and selected audio share one class name, so only the disabled state gives a
        /// distinct class. The three context audio names below all share a single value.
        /// </summary>
        private const string DisableAudioCss = "mute";
        private const string NormalAudioCss = "icosound";
        private const string SelectedAudioCss = "icosound";

        private const string DisableContextAudioCss = "soundico";
        private const string NormalContextAudioCss = "soundico";
        private const string SelectedContextAudioCss = "soundico";

        private const string ItemTopBorderCurrentCssName = "curTop";
        private const string ItemTopBorderNormalCssName = "boxTop";

        private const string ItemBottomBorderCurrentCssName = "curBot";
        private const string ItemBottomBorderNormalCssName = "boxBot";

        /// <summary>
        /// This and the following CSS getters have no setter, so neither page markup nor code can
        /// change what the client receives.
        /// </summary>
        [ClientPropertyName("selectedContextAudioCss")]
        [ExtenderControlProperty()]        
        public string SelectedContextItemAudioCss
        {
            get { return SelectedContextAudioCss; }
        }


        [ExtenderControlProperty()]
        [ClientPropertyName("disableContextAudioCss")]
        public string DisableContextAudioItemCss
        {
            get { return DisableContextAudioCss; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("normalContextAudioCss")]
        public string NormalContextAudioItemCss
        {
            get { return NormalContextAudioCss; }
        }

        [ClientPropertyName("selectedAudioCss")]
        [ExtenderControlProperty()]        
        public string SelectedAudioItemCss
        {
            get { return SelectedAudioCss; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("disableAudioCss")]        
        public string DisableAudioItemCss
        {
            get { return DisableAudioCss; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("normalAudioCss")]
        public string NormalAudioItemCss
        {
            get { return NormalAudioCss; }
        }


        [ClientPropertyName("activeMachineItemCss")]
        [ExtenderControlProperty()]
        public string ActiveMachineItemCss
        {
            get { return CurrentMachineCss; }
        }

        [ClientPropertyName("normalMachineItemCss")]
        [ExtenderControlProperty]
        public string NormalMachineItemCss
        {
            get { return NormalMachineCss; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("activeContextItemCss")]        
        public string ActiveContextItemCss
        {
            get { return CurrentContextCss; }
        }

        [ClientPropertyName("normalContextItemCss")]
        [ExtenderControlProperty]
        public string NormalContextItemCss
        {
            get { return NormalContextCss; }
        }

        [ClientPropertyName("activeVoiceoverItemCss")]
        [ExtenderControlProperty()]        
        public string ActiveVoiceoverItemCss
        {
            get { return CurrentVoiceoverCss; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("normalVoiceoverItemCss")]
        public string NormalVoiceoverItemCss
        {
            get { return NormalVoiceoverCss; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("activeAvatarItemCss")]
        public string ActiveAvatarItemCss
        {
            get { return CurrentAvatarCss; }
        }

        [ClientPropertyName("normalAvatarItemCss")]
        [ExtenderControlProperty]
        public string NormalAvatarItemCss
        {
            get { return NormalAvatarCss; }
        }

        [ClientPropertyName("itemTopBorderCurrentCss")]
        [ExtenderControlProperty()]        
        public string ItemTopBorderCurrentCss
        {
            get { return ItemTopBorderCurrentCssName; }
        }

        [ClientPropertyName("itemTopBorderNormalCss")]
        [ExtenderControlProperty()]
        public string ItemTopBorderNormalCss
        {
            get { return ItemTopBorderNormalCssName; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("itemBottomBorderCurrentCss")]
        public string ItemBottomBorderCurrentCss
        {
            get { return ItemBottomBorderCurrentCssName; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("itemBottomBorderNormalCss")]
        public string ItemBottomBorderNormalCss
        {
            get { return ItemBottomBorderNormalCssName; }
        }

        /// <summary>
        /// Both this and ScriptItemContainerId return the server ClientID, so the client object id
        /// and the item container id are the same string.
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("id")]
        public string JSObjectId
        {
            get { return this.ClientID; }
        }
        
        /// <summary>
        /// The token getters pass the private constants through unchanged. The template builders
        /// below read these getters rather than the constants.
        /// </summary>
        [ClientPropertyName("itemIdTemplate")]
        [ExtenderControlProperty()]        
        public string ItemIdTemplate
        {
            get { return ItemIdTemplateFlag; }
        }

        [ClientPropertyName("itemTopBorderIdTemplate")]
        [ExtenderControlProperty()]        
        public string ItemTopBorderIdTemplate
        {
            get { return ItemTopBorderIdTemplateFlag; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("itemBottomBorderIdTemplate")]
        public string ItemBottomBorderIdTemplate
        {
            get { return ItemBottomBorderIdTemplateFlag; }
        }

        [ClientPropertyName("soundIdTemplate")]
        [ExtenderControlProperty()]        
        public string SoundIdTemplate
        {
            get { return SoundIdTemplateFlag; }
        }

        [ClientPropertyName("imageIdTemplate")]
        [ExtenderControlProperty()]        
        public string ImageIdTemplate
        {
            get { return ImageIdTemplateFlag; }
        }

        [ClientPropertyName("itemValueTemplate")]
        [ExtenderControlProperty()]
        public string ItemValueTemplate
        {
            get { return ItemValueTemplateFlag; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("imageValueTemplate")]
        public string ImageValueTemplate
        {
            get { return ImageValueTemplateFlag; }
        }

        /// <summary>
        /// Each of the four template getters builds and renders a new item control on every read,
        /// so every read repeats the render work.
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("avatarTemplate")]            
        public string AvatarTemplate
        {
            get { return GetAvatarTemplate(); }
        }

        [ClientPropertyName("contextTemplate")]
        [ExtenderControlProperty()]                
        public string ContextTemplate
        {
            get { return GetContextTemplate(); }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("machineTemplate")]        
        public string MachineTemplate
        {
            get { return GetMachineTemplate(); }
        }
        
        [ClientPropertyName("systemTemplate")]
        [ExtenderControlProperty()]        
        public string SystemTemplate
        {
            get { return GetSystemTemplate(); }
        }

        [ClientPropertyName("scriptItemContainerId")]
        [ExtenderControlProperty()]        
        public string ScriptItemContainerId
        {
            get { return this.ClientID; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("flashContainerIdTemplate")]
        public string FlashContainerIdTemplate
        {
            get { return FlashContainerIdTemplateFlag; }
        }

        /// <summary>
        /// Settable from markup or code. It stays null if never assigned, and that null is what the
        /// client then receives.
        /// </summary>
        [ClientPropertyName("flashPath")]
        [ExtenderControlProperty()]         
        public string CurveFlashPath { get; set; }
        
        /// <summary>
        /// Fixed type names sent to the client with the templates. Avatar, machine and context each
        /// have one, but the system template has no matching type name here.
        /// </summary>
        [ExtenderControlProperty()]
        [ClientPropertyName("avatarType")]        
        public string AvatarType
        {
            get { return "avatar"; }
        }
        
        [ClientPropertyName("machineType")]
        [ExtenderControlProperty()]                
        public string MachineType
        {
            get { return "machine"; }
        }

        [ExtenderControlProperty()]
        [ClientPropertyName("contextType")]        
        public string ContextType
        {
            get { return "context"; }
        }

        /// <summary>
        /// Sent to the client as display. On the server, DisplayString turns it into a CSS value.
        /// </summary>
        [ClientPropertyName("display")]
        [ExtenderControlProperty()]
        public bool Display { get; set; }



        /// <summary>
        /// Maps Display to a CSS display value: true gives block, false gives none. It has no
        /// client property attribute, so it is not sent to the client.
        /// </summary>
        public string DisplayString
        {
            get 
            {
                if (this.Display)
                    return "block";
                return "none";
            }
        }
        #endregion ClientProperties

        public SoundCurvesCtrl SoundCurves
        {
            get;
            private set;
        }

        #region ClientProperties
        /// <summary>
        /// Free-form colour string passed as curveColor. Nothing here checks its format, and it is
        /// null if never set.
        /// </summary>
        [ClientPropertyName("curveColor")]
        [ExtenderControlProperty()] 
        public string CurveColor { get; set; }
        #endregion

        #region Html Getters
        /// <summary>
        /// Fills an avatar item with tokens instead of real data and returns its rendered markup.
        /// It sets the flash container token but no item value. For example, ItemId becomes the
        /// literal #itemId#, so wherever the template uses ItemId the output holds #itemId#.
        /// </summary>
        private string GetAvatarTemplate()
        {
            var html = new AvatarItemControl();

            html.ItemId = this.ItemIdTemplate;
            html.SoundId = this.SoundIdTemplate;
            html.ImageId = this.ImageIdTemplate;
            html.ItemTopBorderId = this.ItemTopBorderIdTemplate;
            html.ItemBottomBorderId = this.ItemBottomBorderIdTemplate;
            html.Image = this.ImageValueTemplate;
            html.FlashContainerId = this.FlashContainerIdTemplate;

            return HtmlTemplateUtility.Render(html);
        }

        /// <summary>
        /// Same token filling for a context item. Unlike the avatar item, it sets ItemValue and
        /// leaves out the flash container id.
        /// </summary>
        private string GetContextTemplate()
        {
            var html = new ContextItemControl();

            html.ItemId = this.ItemIdTemplate;
            html.SoundId = this.SoundIdTemplate;
            html.ImageId = this.ImageIdTemplate;
            html.Image = this.ImageValueTemplate;
            html.ItemValue = this.ItemValueTemplate;
            html.ItemTopBorderId = this.ItemTopBorderIdTemplate;
            html.ItemBottomBorderId = this.ItemBottomBorderIdTemplate;

            return HtmlTemplateUtility.Render(html);
        }

        /// <summary>
        /// A machine item gets the same set of tokens as a context item. Only the item control, and
        /// with it the template resource, differs.
        /// </summary>
        private string GetMachineTemplate()
        {
            var html = new MachineItemControl();

            html.ItemId = this.ItemIdTemplate;
            html.SoundId = this.SoundIdTemplate;
            html.ImageId = this.ImageIdTemplate;
            html.Image = this.ImageValueTemplate;
            html.ItemValue = this.ItemValueTemplate;
            html.ItemTopBorderId = this.ItemTopBorderIdTemplate;
            html.ItemBottomBorderId = this.ItemBottomBorderIdTemplate;

            return HtmlTemplateUtility.Render(html);
        }

        /// <summary>
        /// The system template is built from a voiceover item. It sets no image and no image id, so
        /// the output carries only the item, sound, value and border tokens.
        /// </summary>
        private string GetSystemTemplate()
        {
            var html = new VoiceoverItemControl();

            html.ItemId = this.ItemIdTemplate;
            html.SoundId = this.SoundIdTemplate;            
            html.ItemValue = this.ItemValueTemplate;
            html.ItemTopBorderId = this.ItemTopBorderIdTemplate;
            html.ItemBottomBorderId = this.ItemBottomBorderIdTemplate;

            return HtmlTemplateUtility.Render(html);
        }
        #endregion Html Getters

        /// <summary>
        /// On PreRender
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnPreRender(EventArgs e)
        {
            // Base pre-render runs first. Then the descriptors are registered so the ScriptManager
            // emits the client component with this control's property values. Without the
            // registration, no client object is emitted for this control.
            base.OnPreRender(e);
            this.ScriptManager.RegisterScriptDescriptors(this);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
        }        

    }

    /// <summary>
    /// Shared shape of the item template controls. The template getters above fill its string
    /// properties with placeholder tokens rather than real ids.
    /// </summary>
    public class ScriptItemControl : AjaxScriptControlBase
    {
       
        public string ItemId { get; set; }
        public string ItemTopBorderId { get; set; }
        public string ItemBottomBorderId { get; set; }
        public string ImageId { get; set; }
        public string SoundId { get; set; }
        public string Image { get; set; }
    }

    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.ScriptItemControl.AvatarItemControl.htm", "Selvivik.TellMeMore.WebControls")]
    public class AvatarItemControl : ScriptItemControl
    {        
        /// <summary>
        /// Only the avatar item carries a flash container id.
        /// </summary>
        public string FlashContainerId { get; set; }
    }

    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.ScriptItemControl.ContextItemControl.htm", "Selvivik.TellMeMore.WebControls")]
    public class ContextItemControl : ScriptItemControl
    {        
        /// <summary>
        /// The context, machine and voiceover items each declare their own ItemValue instead of
        /// inheriting one.
        /// </summary>
        public string ItemValue { get; set; }
    }

    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.ScriptItemControl.MachineItemControl.htm", "Selvivik.TellMeMore.WebControls")]
    public class MachineItemControl : ScriptItemControl
    {
        public string ItemValue { get; set; }
    }

    [HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.FreeDialogue.ScriptItemControl.VoiceoverItemControl.htm", "Selvivik.TellMeMore.WebControls")]
    public class VoiceoverItemControl : ScriptItemControl
    {
        public string ItemValue { get; set; }
    }
}
