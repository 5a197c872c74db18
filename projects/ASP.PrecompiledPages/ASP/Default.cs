/*
 * Supplies a site theme that gives custom navigation, activity, dialogue and breadcrumb controls
 * their CSS class names and links a fixed list of style sheets into themed pages. The constructor
 * fills a dictionary with one skin per key, where each key pairs a control type with a skin ID,
 * and fills an array with app-relative style sheet paths. The page framework reads both through
 * the overridden properties. When a control is skinned, its type and SkinID select a builder
 * method, which sets CSS class properties on that same control instance. The keys are static and
 * shared by all instances, while the dictionary and array are rebuilt for each theme instance.
 */
namespace ASP {
    using System.Collections;
    using System.Collections.Specialized;
    using System.Resources;
    using System.Security.Cryptography;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    
    /// <summary>
    /// Theme object whose skins and style sheets are defined entirely in code, with no per-request
    /// state beyond what the constructor builds; every builder only assigns string properties and
    /// returns the control it was given.
    /// </summary>
    public class Default : System.Web.UI.PageTheme {
        
        /// <summary>
        /// Maps a skin key from CreateSkinKey to a ControlSkin that pairs the expected control type
        /// with its builder delegate; exposed unchanged through ControlSkins, so entries added here
        /// are the only skins this theme can apply.
        /// </summary>
        private System.Collections.Specialized.HybridDictionary __controlSkins;
        
        /// <summary>
        /// App-relative style sheet paths handed to the framework through LinkedStyleSheets; the
        /// same array instance is returned each time, so code that edits it alters what this theme
        /// instance reports.
        /// </summary>
        private string[] __linkedStyleSheets;
        
        /// <summary>
        /// Static flag shared by every instance in the AppDomain; set during the first construction
        /// and never reset in this class.
        /// </summary>
        private static bool __initialized;
        
        [System.Diagnostics.DebuggerNonUserCode()]
        public Default() {
            // The capacity of 29 equals the number of skins registered below, one for each of the
            // keys control2 through control30. That is above the small-list threshold of
            // HybridDictionary, so the dictionary starts as a hashtable rather than a linked list.
            this.__controlSkins = new System.Collections.Specialized.HybridDictionary(29);
            // Thirty sheets: two shared ones, twenty-seven under Learning, and the MasterPage
            // sheet last. Paths are in case-insensitive alphabetical order, for example
            // Learning/TextTransformation comes before Learning/TMMEntry. The "~/" prefix resolves
            // against the application root, not the theme directory, so each path must name the
            // full App_Themes/Default folder.
            this.__linkedStyleSheets = new string[] {
                    "~/App_Themes/Default/Common/Default.css",
                    "~/App_Themes/Default/Components/Components.css",
                    "~/App_Themes/Default/Learning/Common/Learning.css",
                    "~/App_Themes/Default/Learning/Components/Components.css",
                    "~/App_Themes/Default/Learning/ConjugatedVerbs/ConjugatedVerbs.css",
                    "~/App_Themes/Default/Learning/Crosswords/Crosswords.css",
                    "~/App_Themes/Default/Learning/Dialogue/Dialogue.css",
                    "~/App_Themes/Default/Learning/Dictation/Dictation.css",
                    "~/App_Themes/Default/Learning/FillInTheBlanks/FillInTheBlanks.css",
                    "~/App_Themes/Default/Learning/FreeDialogue/FreeDialogue.css",
                    "~/App_Themes/Default/Learning/Glossary/Glossary.css",
                    "~/App_Themes/Default/Learning/GrammarExplanations/grammarExplanations.css",
                    "~/App_Themes/Default/Learning/GrammarLinks/GrammarLinks.css",
                    "~/App_Themes/Default/Learning/GrammarPractice/GrammarPractice.css",
                    "~/App_Themes/Default/Learning/GuidedMode/GuidedMode.css",
                    "~/App_Themes/Default/Learning/MediaWordAssociation/MediaWordAssociation.css",
                    "~/App_Themes/Default/Learning/MysteryPhrase/MysteryPhrase.css",
                    "~/App_Themes/Default/Learning/Patchwork/Patchwork.css",
                    "~/App_Themes/Default/Learning/PronunciationPhoneme/PronunciationPhoneme.css",
                    "~/App_Themes/Default/Learning/PronunciationSentence/PronunciationSentence.css",
                    "~/App_Themes/Default/Learning/RightWord/RightWord.css",
                    "~/App_Themes/Default/Learning/RolePlaying/RolePlaying.css",
                    "~/App_Themes/Default/Learning/Synthesis/Synthesis.css",
                    "~/App_Themes/Default/Learning/TextTransformation/textTransformation.css",
                    "~/App_Themes/Default/Learning/TMMEntry/TMMEntry.css",
                    "~/App_Themes/Default/Learning/VideoQuestions/VideoQuestions.css",
                    "~/App_Themes/Default/Learning/WordAssociation/WordAssociation.css",
                    "~/App_Themes/Default/Learning/WordOrder/WordOrder.css",
                    "~/App_Themes/Default/Learning/WordPronunciation/WordPronunciation.css",
                    "~/App_Themes/Default/MasterPage/MasterPage.css"};
            // Each registration uses the indexer rather than Add, so a second entry with an equal
            // key would silently replace the first rather than throw. The static keys read here
            // are initialized before this constructor first runs, because a class's static fields
            // are set before any instance of it is created.
            this.__controlSkins[__BuildControl__control2_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationBar), __BuildControl__control2);
            this.__controlSkins[__BuildControl__control3_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.TunnelModeStartMessageBox), __BuildControl__control3);
            this.__controlSkins[__BuildControl__control4_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.TunnelModeEndMessageBox), __BuildControl__control4);
            // Five registrations share the GlobalNavigationButton type but use distinct skin IDs
            // from their keys, so a button receives a skin only when its SkinID matches one of
            // those IDs; this type has no default skin.
            this.__controlSkins[__BuildControl__control5_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationButton), __BuildControl__control5);
            this.__controlSkins[__BuildControl__control6_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationButton), __BuildControl__control6);
            this.__controlSkins[__BuildControl__control7_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationButton), __BuildControl__control7);
            this.__controlSkins[__BuildControl__control8_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationButton), __BuildControl__control8);
            this.__controlSkins[__BuildControl__control9_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationButton), __BuildControl__control9);
            // The sixteen GlobalNavigationItem skins follow the same rule as the buttons: only
            // items whose SkinID matches one of the sixteen IDs are styled, and an item with no
            // SkinID gets nothing from this theme.
            this.__controlSkins[__BuildControl__control10_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), __BuildControl__control10);
            this.__controlSkins[__BuildControl__control11_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), __BuildControl__control11);
            this.__controlSkins[__BuildControl__control12_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), __BuildControl__control12);
            this.__controlSkins[__BuildControl__control13_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), __BuildControl__control13);
            this.__controlSkins[__BuildControl__control14_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), __BuildControl__control14);
            this.__controlSkins[__BuildControl__control15_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), __BuildControl__control15);
            this.__controlSkins[__BuildControl__control16_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), __BuildControl__control16);
            this.__controlSkins[__BuildControl__control17_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), __BuildControl__control17);
            this.__controlSkins[__BuildControl__control18_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), __BuildControl__control18);
            this.__controlSkins[__BuildControl__control19_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), __BuildControl__control19);
            this.__controlSkins[__BuildControl__control20_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), __BuildControl__control20);
            this.__controlSkins[__BuildControl__control21_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), __BuildControl__control21);
            this.__controlSkins[__BuildControl__control22_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), __BuildControl__control22);
            this.__controlSkins[__BuildControl__control23_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), __BuildControl__control23);
            this.__controlSkins[__BuildControl__control24_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), __BuildControl__control24);
            this.__controlSkins[__BuildControl__control25_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), __BuildControl__control25);
            // The activity-information, next-button, confirm-dialogue and breadcrumb skins use an
            // empty skin ID. They are default skins that apply to every control of those exact
            // types whose SkinID is empty.
            this.__controlSkins[__BuildControl__control26_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Learning.ActivityInformation), __BuildControl__control26);
            this.__controlSkins[__BuildControl__control27_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Learning.ActivityNextButtonControl), __BuildControl__control27);
            this.__controlSkins[__BuildControl__control28_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.DialogueWindowConfirm), __BuildControl__control28);
            // This is the only skin for DialogueWindowInformationControl, and it is keyed to the
            // "UrlError" skin ID; an instance with any other SkinID, including none, is left
            // unstyled.
            this.__controlSkins[__BuildControl__control29_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl), __BuildControl__control29);
            this.__controlSkins[__BuildControl__control30_skinKey] = new System.Web.UI.ControlSkin(typeof(Selvivik.TellMeMore.WebControls.Common.Breadcrumb), __BuildControl__control30);
            // The check-then-set is not synchronized, so concurrent first constructions may each
            // set the flag. The result is still true either way, and nothing else in this class
            // depends on it.
            if ((ASP.Default.__initialized == false)) {
                ASP.Default.__initialized = true;
            }
        }
        
        /// <summary>
        /// Theme-relative URLs are resolved against this directory. It is written without the "~"
        /// prefix, unlike the style sheet paths above.
        /// </summary>
        protected override string AppRelativeTemplateSourceDirectory {
            [System.Diagnostics.DebuggerNonUserCode()]
            get {
                return "/App_Themes/Default/";
            }
        }
        
        /// <summary>
        /// The framework looks up a control's skin here by the key built from its runtime type and
        /// SkinID; returning the field directly means lookups see exactly the 29 entries added in
        /// the constructor.
        /// </summary>
        protected override System.Collections.IDictionary ControlSkins {
            [System.Diagnostics.DebuggerNonUserCode()]
            get {
                return this.__controlSkins;
            }
        }
        
        /// <summary>
        /// The framework links these sheets into a page that uses this theme; an empty array would
        /// theme controls without adding any sheets.
        /// </summary>
        protected override string[] LinkedStyleSheets {
            [System.Diagnostics.DebuggerNonUserCode()]
            get {
                return this.__linkedStyleSheets;
            }
        }
        
        /// <summary>
        /// Static key for the default skin of GlobalNavigationBar, computed once per AppDomain. The
        /// empty skin ID marks a default skin, and the type in the key must equal the type passed
        /// to the matching ControlSkin, or the builder's cast could see the wrong control.
        /// </summary>
        private static object __BuildControl__control2_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationBar), "");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control2(System.Web.UI.Control ctrl) {
            // The cast throws InvalidCastException if a control of another type arrives. The
            // framework looks up the skin by the control's exact runtime type, so the control
            // always matches the registered type, while a subclass builds a different key and
            // receives no skin.
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationBar __ctrl = ((Selvivik.TellMeMore.WebControls.Common.GlobalNavigationBar)(ctrl));
            __ctrl.CssClass = "globalNavi";
            // Class for the border of the last button, set separately from the bar's own CssClass
            // so the stylesheet can style that edge on its own.
            __ctrl.LastButtonBorderCss = "last";
            __ctrl.TooltipCss = "naviPopMenu";
            __ctrl.TooltipTitleCss = "title";
            // Returning the same object lets callers chain skinning; a builder that returned a
            // different control would break that contract even though the signature allows it.
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Default skin for the tunnel-mode start box; it sets eleven region and element classes,
        /// each of which must exist in the linked style sheets for the box to render as styled.
        /// </summary>
        private static object __BuildControl__control3_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.TunnelModeStartMessageBox), "");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control3(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.TunnelModeStartMessageBox __ctrl = ((Selvivik.TellMeMore.WebControls.Common.TunnelModeStartMessageBox)(ctrl));
            // The box's outer class is assigned through CssClass; the remaining ten properties
            // target inner regions, including a three-level checkbox title (TitleCss,
            // TitleMiddleCss, TitleInnerCss).
            __ctrl.CssClass = "globalNavigationStart";
            __ctrl.TitleCss = "start";
            __ctrl.ButtonCss = "commencer";
            __ctrl.MainRegionCss = "display";
            __ctrl.FooterCss = "refer";
            __ctrl.LogoCss = "images";
            __ctrl.CheckBoxRegionCss = "promptBox";
            __ctrl.CheckBoxTitleCss = "text";
            __ctrl.CheckBoxCss = "box";
            __ctrl.CheckBoxTitleMiddleCss = "textMiddle";
            __ctrl.CheckBoxTitleInnerCss = "textInner";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Default skin for the tunnel-mode end box. It uses its own outer class and a different
        /// set of region names from the start box, so the two boxes can be styled independently.
        /// </summary>
        private static object __BuildControl__control4_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.TunnelModeEndMessageBox), "");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control4(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.TunnelModeEndMessageBox __ctrl = ((Selvivik.TellMeMore.WebControls.Common.TunnelModeEndMessageBox)(ctrl));
            __ctrl.CssClass = "globalNavigationEnd";
            __ctrl.CloseRegionCss = "close";
            __ctrl.CloseButtonCss = "closeButton";
            __ctrl.TitleCss = "endTitle";
            __ctrl.ButtonCss = "fermer";
            __ctrl.MainRegionCss = "information";
            __ctrl.LogoRegionCss = "displayArea";
            __ctrl.LogoCss = "picture";
            // TextRegionCss reuses the class name "text", which the start box also uses for its
            // checkbox title; a stylesheet rule on that bare name would reach both controls unless
            // it is scoped by the outer class.
            __ctrl.TextRegionCss = "text";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Named skin "gnbHome" for GlobalNavigationButton. Each of the five button skins sets the
        /// same five properties, and the first four follow a stem plus Selected, Hover and
        /// Highlight naming pattern.
        /// </summary>
        private static object __BuildControl__control5_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationButton), "gnbHome");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control5(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationButton __ctrl = ((Selvivik.TellMeMore.WebControls.Common.GlobalNavigationButton)(ctrl));
            __ctrl.NormalCss = "home";
            __ctrl.SelectedCss = "homeSelected";
            __ctrl.RolloverCss = "homeHover";
            __ctrl.HighlightCss = "homeHighlight";
            // All five button skins point SecondLevelMenuCss at the same "learningMenu" class, so
            // changing one menu's look in CSS changes it for every top-level button.
            __ctrl.SecondLevelMenuCss = "learningMenu";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Same structure as the home button with the stem "learn", for example NormalCss "learn"
        /// and RolloverCss "learnHover".
        /// </summary>
        private static object __BuildControl__control6_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationButton), "gnbLearning");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control6(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationButton __ctrl = ((Selvivik.TellMeMore.WebControls.Common.GlobalNavigationButton)(ctrl));
            __ctrl.NormalCss = "learn";
            __ctrl.SelectedCss = "learnSelected";
            __ctrl.RolloverCss = "learnHover";
            __ctrl.HighlightCss = "learnHighlight";
            __ctrl.SecondLevelMenuCss = "learningMenu";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Same structure with the stem "test"; the skin ID on the page must be exactly "gnbTest"
        /// for these classes to apply.
        /// </summary>
        private static object __BuildControl__control7_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationButton), "gnbTest");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control7(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationButton __ctrl = ((Selvivik.TellMeMore.WebControls.Common.GlobalNavigationButton)(ctrl));
            __ctrl.NormalCss = "test";
            __ctrl.SelectedCss = "testSelected";
            __ctrl.RolloverCss = "testHover";
            __ctrl.HighlightCss = "testHighlight";
            __ctrl.SecondLevelMenuCss = "learningMenu";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Same structure with the stem "library".
        /// </summary>
        private static object __BuildControl__control8_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationButton), "gnbLibrary");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control8(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationButton __ctrl = ((Selvivik.TellMeMore.WebControls.Common.GlobalNavigationButton)(ctrl));
            __ctrl.NormalCss = "library";
            __ctrl.SelectedCss = "librarySelected";
            __ctrl.RolloverCss = "libraryHover";
            __ctrl.HighlightCss = "libraryHighlight";
            __ctrl.SecondLevelMenuCss = "learningMenu";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// The synthesis button uses the stem "synthese" for its normal and hover classes but
        /// "last" for its selected and highlight classes, so renaming either stem in the stylesheet
        /// requires matching edits here.
        /// </summary>
        private static object __BuildControl__control9_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationButton), "gnbSynthesis");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control9(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationButton __ctrl = ((Selvivik.TellMeMore.WebControls.Common.GlobalNavigationButton)(ctrl));
            __ctrl.NormalCss = "synthese";
            __ctrl.SelectedCss = "lastSelected";
            __ctrl.RolloverCss = "syntheseHover";
            __ctrl.HighlightCss = "lastHighlight";
            __ctrl.SecondLevelMenuCss = "learningMenu";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Each of the sixteen item skins sets five properties. Only NormalCss varies; SelectedCss
        /// is always "selected", HighlightCss is always "highLight", and RolloverCss and DisableCss
        /// are always empty.
        /// </summary>
        private static object __BuildControl__control10_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), "gniGuidedMode");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control10(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem __ctrl = ((Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem)(ctrl));
            __ctrl.NormalCss = "guidedMode";
            __ctrl.SelectedCss = "selected";
            // Empty strings are assigned explicitly, not skipped, so applying this skin replaces
            // any rollover or disabled class already set on the item with an empty value.
            __ctrl.RolloverCss = "";
            __ctrl.HighlightCss = "highLight";
            __ctrl.DisableCss = "";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Item skin for the free-mode entry; differs from guided mode only in NormalCss.
        /// </summary>
        private static object __BuildControl__control11_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), "gniFreeMode");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control11(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem __ctrl = ((Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem)(ctrl));
            __ctrl.NormalCss = "freeMode";
            __ctrl.SelectedCss = "selected";
            __ctrl.RolloverCss = "";
            __ctrl.HighlightCss = "highLight";
            __ctrl.DisableCss = "";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Item skin whose NormalCss "levelChoice" is the only value that distinguishes it from its
        /// siblings.
        /// </summary>
        private static object __BuildControl__control12_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), "gniLevelChoice");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control12(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem __ctrl = ((Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem)(ctrl));
            __ctrl.NormalCss = "levelChoice";
            __ctrl.SelectedCss = "selected";
            __ctrl.RolloverCss = "";
            __ctrl.HighlightCss = "highLight";
            __ctrl.DisableCss = "";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// The skin ID names a course-language choice while NormalCss is "synthesis"; the classes
        /// come only from these assignments, not from the ID.
        /// </summary>
        private static object __BuildControl__control13_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), "gniCourseLanguageChoice");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control13(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem __ctrl = ((Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem)(ctrl));
            __ctrl.NormalCss = "synthesis";
            __ctrl.SelectedCss = "selected";
            __ctrl.RolloverCss = "";
            __ctrl.HighlightCss = "highLight";
            __ctrl.DisableCss = "";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Item skin with NormalCss "euronews"; shared state classes as for the other items.
        /// </summary>
        private static object __BuildControl__control14_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), "gniEuronews");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control14(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem __ctrl = ((Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem)(ctrl));
            __ctrl.NormalCss = "euronews";
            __ctrl.SelectedCss = "selected";
            __ctrl.RolloverCss = "";
            __ctrl.HighlightCss = "highLight";
            __ctrl.DisableCss = "";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// The skin ID string must be matched exactly, character for character, by the SkinID on
        /// the page; a SkinID spelled differently falls back to no skin for this type.
        /// </summary>
        private static object __BuildControl__control15_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), "gniGrammaExplanations");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control15(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem __ctrl = ((Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem)(ctrl));
            __ctrl.NormalCss = "explanations";
            __ctrl.SelectedCss = "selected";
            __ctrl.RolloverCss = "";
            __ctrl.HighlightCss = "highLight";
            __ctrl.DisableCss = "";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Item skin with NormalCss "conjugation".
        /// </summary>
        private static object __BuildControl__control16_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), "gniConjugation");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control16(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem __ctrl = ((Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem)(ctrl));
            __ctrl.NormalCss = "conjugation";
            __ctrl.SelectedCss = "selected";
            __ctrl.RolloverCss = "";
            __ctrl.HighlightCss = "highLight";
            __ctrl.DisableCss = "";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Item skin with NormalCss "glossary".
        /// </summary>
        private static object __BuildControl__control17_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), "gniGlossary");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control17(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem __ctrl = ((Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem)(ctrl));
            __ctrl.NormalCss = "glossary";
            __ctrl.SelectedCss = "selected";
            __ctrl.RolloverCss = "";
            __ctrl.HighlightCss = "highLight";
            __ctrl.DisableCss = "";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Item skin with NormalCss "civilization".
        /// </summary>
        private static object __BuildControl__control18_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), "gniCivilization");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control18(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem __ctrl = ((Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem)(ctrl));
            __ctrl.NormalCss = "civilization";
            __ctrl.SelectedCss = "selected";
            __ctrl.RolloverCss = "";
            __ctrl.HighlightCss = "highLight";
            __ctrl.DisableCss = "";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Item skin with NormalCss "atlas".
        /// </summary>
        private static object __BuildControl__control19_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), "gniAtlas");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control19(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem __ctrl = ((Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem)(ctrl));
            __ctrl.NormalCss = "atlas";
            __ctrl.SelectedCss = "selected";
            __ctrl.RolloverCss = "";
            __ctrl.HighlightCss = "highLight";
            __ctrl.DisableCss = "";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Item skin with NormalCss "progressionTests"; the class name differs from the skin ID
        /// stem "ProgressTest".
        /// </summary>
        private static object __BuildControl__control20_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), "gniProgressTest");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control20(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem __ctrl = ((Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem)(ctrl));
            __ctrl.NormalCss = "progressionTests";
            __ctrl.SelectedCss = "selected";
            __ctrl.RolloverCss = "";
            __ctrl.HighlightCss = "highLight";
            __ctrl.DisableCss = "";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Item skin with NormalCss "certificationTests".
        /// </summary>
        private static object __BuildControl__control21_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), "gniCertificationTest");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control21(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem __ctrl = ((Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem)(ctrl));
            __ctrl.NormalCss = "certificationTests";
            __ctrl.SelectedCss = "selected";
            __ctrl.RolloverCss = "";
            __ctrl.HighlightCss = "highLight";
            __ctrl.DisableCss = "";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Item skin with NormalCss "globalSynthesis", which is distinct from the "synthesis" class
        /// used by the course-language item.
        /// </summary>
        private static object __BuildControl__control22_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), "gniGlobalSynthesis");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control22(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem __ctrl = ((Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem)(ctrl));
            __ctrl.NormalCss = "globalSynthesis";
            __ctrl.SelectedCss = "selected";
            __ctrl.RolloverCss = "";
            __ctrl.HighlightCss = "highLight";
            __ctrl.DisableCss = "";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Item skin with NormalCss "guidedTraining", separate from the "guidedMode" class of the
        /// guided-mode item.
        /// </summary>
        private static object __BuildControl__control23_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), "gniGuidedModeSynthesis");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control23(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem __ctrl = ((Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem)(ctrl));
            __ctrl.NormalCss = "guidedTraining";
            __ctrl.SelectedCss = "selected";
            __ctrl.RolloverCss = "";
            __ctrl.HighlightCss = "highLight";
            __ctrl.DisableCss = "";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Item skin with NormalCss "freeTraining", separate from the "freeMode" class of the
        /// free-mode item.
        /// </summary>
        private static object __BuildControl__control24_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), "gniFreeModeSynthesis");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control24(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem __ctrl = ((Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem)(ctrl));
            __ctrl.NormalCss = "freeTraining";
            __ctrl.SelectedCss = "selected";
            __ctrl.RolloverCss = "";
            __ctrl.HighlightCss = "highLight";
            __ctrl.DisableCss = "";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Last of the sixteen item skins; NormalCss "list".
        /// </summary>
        private static object __BuildControl__control25_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem), "gniListOfWorkedNotions");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control25(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem __ctrl = ((Selvivik.TellMeMore.WebControls.Common.GlobalNavigationItem)(ctrl));
            __ctrl.NormalCss = "list";
            __ctrl.SelectedCss = "selected";
            __ctrl.RolloverCss = "";
            __ctrl.HighlightCss = "highLight";
            __ctrl.DisableCss = "";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Default skin for ActivityInformation, applied to every instance with an empty SkinID. It
        /// sets fifteen classes covering the outer box, four state classes, the progress bar and
        /// cursor, buttons, tooltips and the free-mode next button.
        /// </summary>
        private static object __BuildControl__control26_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Learning.ActivityInformation), "");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control26(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Learning.ActivityInformation __ctrl = ((Selvivik.TellMeMore.WebControls.Learning.ActivityInformation)(ctrl));
            __ctrl.CssClass = "information";
            // Four separate state classes (link mode, done, undone, corrected) are supplied. Which
            // one is used at render time depends on the control, not on this skin.
            __ctrl.LinkModeStateCss = "linkModeInformation";
            __ctrl.DoneStateCss = "doneInformation";
            __ctrl.UndoneStateCss = "undoneInformation";
            __ctrl.CorrectedStateCss = "correctInformation";
            __ctrl.TitleCss = "title";
            __ctrl.ProgressBarCss = "progress";
            __ctrl.ProgressCursorCss = "vernier";
            __ctrl.BottomButtonAreaCss = "buttonArea";
            __ctrl.HelpButtonCss = "help";
            __ctrl.LessonButtonCss = "lessonButton";
            // HelpTooltipCss and CssClassToolTipWithTitle both receive "toolTipWithTitle", so the
            // help tooltip and any titled tooltip share one stylesheet rule.
            __ctrl.HelpTooltipCss = "toolTipWithTitle";
            __ctrl.CssClassToolTipWithTitle = "toolTipWithTitle";
            // The free-mode next button classes reuse the "secondItem" stem. The next-button
            // control below uses "firstItem", which keeps the two buttons distinguishable in CSS.
            __ctrl.FreeModeNextButtonCss = "secondItem";
            __ctrl.FreeModeNextButtonHighlightCss = "secondItemHightlight";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Default skin for ActivityNextButtonControl; sets ten classes for the button, its arrow,
        /// its pop-up menu, highlight states and tooltips.
        /// </summary>
        private static object __BuildControl__control27_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Learning.ActivityNextButtonControl), "");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control27(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Learning.ActivityNextButtonControl __ctrl = ((Selvivik.TellMeMore.WebControls.Learning.ActivityNextButtonControl)(ctrl));
            __ctrl.CssClass = "nextActivity";
            __ctrl.CssClassOfArrowButton = "icon";
            __ctrl.CssClassOfNextActivityButton = "firstItem";
            // The pop-up menu class is "grammarLinksPopUpMenu", and the highlighted menu item uses
            // "focus".
            __ctrl.CssClassOfMenu = "grammarLinksPopUpMenu";
            __ctrl.CssClassOfHighlightMenuItem = "focus";
            __ctrl.NextButtonHighLightCss = "firstItemHighlight";
            __ctrl.NextButtonArrowHighLightCss = "iconHighlight";
            // Three tooltip classes are assigned: "toolTip" for tips, "tooltip" for untitled
            // tooltips and "toolTipWithTitle" for titled ones. The first two differ only in letter
            // case.
            __ctrl.CssClassOfTip = "toolTip";
            __ctrl.CssClassToolTipWithoutTitle = "tooltip";
            __ctrl.CssClassToolTipWithTitle = "toolTipWithTitle";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Default skin for DialogueWindowConfirm; its outer class "windowValidation" is also given
        /// to the UrlError information dialogue below.
        /// </summary>
        private static object __BuildControl__control28_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.DialogueWindowConfirm), "");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control28(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.DialogueWindowConfirm __ctrl = ((Selvivik.TellMeMore.WebControls.DialogueWindowConfirm)(ctrl));
            __ctrl.CssClass = "windowValidation";
            __ctrl.TitleCss = "title";
            __ctrl.CloseButtonCss = "close";
            // The dialogue body text uses the class "help", which ActivityInformation also uses
            // for its help button; rules on that bare name affect both.
            __ctrl.TextCss = "help";
            __ctrl.ButtonAreaCss = "buttonValidation";
            __ctrl.ButtonCss = "validation";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Named skin keyed to "UrlError"; it sets only CssClass, so every other property of the
        /// information dialogue keeps whatever value it already had.
        /// </summary>
        private static object __BuildControl__control29_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl), "UrlError");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control29(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl __ctrl = ((Selvivik.TellMeMore.WebControls.DialogueWindowInformationControl)(ctrl));
            __ctrl.CssClass = "windowValidation";
            return (System.Web.UI.Control)(__ctrl);
        }
        
        /// <summary>
        /// Default skin for Breadcrumb. It sets the area class and title class and assigns empty
        /// strings to the link and last-item classes.
        /// </summary>
        private static object __BuildControl__control30_skinKey = System.Web.UI.PageTheme.CreateSkinKey(typeof(Selvivik.TellMeMore.WebControls.Common.Breadcrumb), "");
        
        [System.Diagnostics.DebuggerNonUserCode()]
        private System.Web.UI.Control __BuildControl__control30(System.Web.UI.Control ctrl) {
            Selvivik.TellMeMore.WebControls.Common.Breadcrumb __ctrl = ((Selvivik.TellMeMore.WebControls.Common.Breadcrumb)(ctrl));
            __ctrl.CssClass = "pathArea";
            __ctrl.TitleCss = "title";
            // As with the navigation items, the empty values are assigned rather than omitted, so
            // any link or last-item class already set on the breadcrumb is replaced with an empty
            // value.
            __ctrl.LinkItemCss = "";
            __ctrl.LastItemCss = "";
            return (System.Web.UI.Control)(__ctrl);
        }
    }
}
