/*
 * Renders the map-viewing sub-activity and hands its settings to a client script component through
 * properties marked ExtenderControlProperty, each published under its ClientPropertyName.
 * InitializeControlProperties branches on the parent activity's type. For the maps activity it
 * fills the popup menu with every map and starts on the first one. For the single map activity it
 * hides the switch button and leaves the map id empty. It then copies the rendered elements'
 * ClientIDs into the id properties, so those properties are empty until it has run.
 */
using System;
using System.Collections.ObjectModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Selvivik.TellMeMore.BusinessData.Content.Maps;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Security;
using Selvivik.Types;

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Client behaviour and callback processor are bound by name; renaming either class or script
    /// breaks the client wiring.
    /// </summary>
    [ClientScriptResource("Selvivik.Web.WebControls.MapsSubActivity",
        "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.Maps.MapsSubActivity.js")]
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.MapsSubActivityProcessor",
        "Selvivik.TellMeMore.WebApplication")]
    public class MapsSubActivityControl : SubActivityControlBase<SubActivityMaps>
    {
        /// <summary>
        /// Filled by InitMapTitleList with one item per map; the switch button opens it.
        /// </summary>
        protected PopupMenu menuMaps;
        /// <summary>
        /// Only its ClientID is used on the server; the client script fills it.
        /// </summary>
        protected HtmlGenericControl lstLayers;
        protected SelvivikButton btnMaps;
        protected HtmlGenericControl lblTitle;
        protected HtmlGenericControl pnlMiniMap;
        protected HtmlGenericControl pnlMiniVisibleArea;
        protected HtmlGenericControl pnlZoomBar;
        protected ZoomBar zoombarLevel;
        protected HtmlGenericControl pnlVisibleArea;
        protected HtmlGenericControl pnlMap;

        /// <summary>
        /// Builds one menu entry per map whose click calls selectMap on the client component with
        /// the map id and title.
        /// </summary>
        private void InitMapTitleList(Collection<ActivityMapTitle> mapTitles)
        {
            PopupMenuItem mapTitleMenuItem;
            foreach (ActivityMapTitle mapTitle in mapTitles)
            {
                mapTitleMenuItem = new PopupMenuItem();
                mapTitleMenuItem.Text = mapTitle.Name.Translation;
                // Backslashes are doubled before quotes are escaped, so a title such as O'Neil
                // becomes O\'Neil inside the single-quoted literal; escaping quotes first would
                // make the later pass double the backslash just added.
                mapTitleMenuItem.ClientClickedJSFunction =
                    "$find('" + ClientID + "')." +
                    "selectMap('" + mapTitle.Id.Value + "', " +
                    "'" + mapTitle.Name.Translation.Replace("\\", "\\\\").Replace("'", "\\'") + "')";

                menuMaps.Items.Add(mapTitleMenuItem);
            }

            //初期のMapIdをセット
            CurrentMapId = mapTitles[0].Id.Value;
            // The button caption matches the map chosen just above, so the initial label agrees
            // with the loaded map; an empty list already fails at the indexer on the previous
            // line.
            btnMaps.Text = mapTitles[0].Name.Translation;
        }

        protected override void InitializeControlProperties()
        {
            base.InitializeControlProperties();
            // Any other activity type leaves the menu empty and CurrentMapId unset, but the client
            // IDs below are still assigned.
            switch (ActivityControl.ActivityType)
            {
                case ActivityType.Maps:
                    {
                        // The cast and the MapTitles list are only valid when the parent is a
                        // MapsActivityControl with loaded data.
                        MapsActivityControl thisctrl =
                            ActivityControl as MapsActivityControl;

                        InitMapTitleList(thisctrl.MapTitles);

                        // Menu style makes the button act as the opener for menuMaps; its disabled
                        // state reuses the normal CSS class.
                        btnMaps.StyleMode = SelvivikButtonStyle.Menu;
                        btnMaps.NormalStateCssClass = "mapsButton normal";
                        btnMaps.RolloverStateCssClass = "mapsButton rollover";
                        btnMaps.SelectedStateCssClass = "mapsButton selected";
                        btnMaps.DisabledStateCssClass = "mapsButton normal";

                        // The menu takes its minimum width from the aim element named on the next
                        // lines.
                        menuMaps.IsSettingMinWidthReferAim = true;

                        //PopupMenuのmin-widthの参照先をMap切り替えボタンに指定
                        menuMaps.RelativeBerthAimClientId = btnMaps.ClientID;

                        break;
                    }

                case ActivityType.Map:
                    {
                        // In the single map activity no map is chosen by id and the switch button is hidden;
                        // the map comes from stored state instead.
                        CurrentMapId = "";
                        // Hiding with visibility keeps the button's space in the layout, unlike
                        // display none.
                        btnMaps.Style.Add("visibility", "hidden");
                        break;
                    }
            }

            // Client IDs are handed to the client component so its script can find the rendered
            // elements.
            MapsMenuId = menuMaps.ClientID;
            MapsButtonId = btnMaps.ClientID;

            MapTitleLabelId = lblTitle.ClientID;
            LayerListId = lstLayers.ClientID;

            MiniMapPanelId = pnlMiniMap.ClientID;
            ZoomBarPanelId = pnlZoomBar.ClientID;
            LevelZoomBarId = zoombarLevel.ClientID;

            VisibleAreaPanelId = pnlVisibleArea.ClientID;

            MiniVisibleAreaPanelId = pnlMiniVisibleArea.ClientID;
            MapPanelId = pnlMap.ClientID;

            // The client receives the navigation mode as its integer value, so enum values must
            // stay in step with the script.
            ModeType = (int) ActivityControl.StartActivityParameter.Mode;
        }

        /// <summary>
        /// 画像サーバーのハンドラのURL
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("mediumHandlerUrl")]
        public string MediumHandlerUrl
        {
            get
            {
                // Computed anew on each read from HttpContext.Current, so it follows the site
                // address of the request being served.
                string url = CommonUtility.GetWebsiteUrl(HttpContext.Current) +
                             "MediumHandler.ashx";

                return url;
            }
        }

        [ClientPropertyName("toolTipTitle")]
        [ExtenderControlProperty]
        public string ToolTipTitle
        {
            //Cultural Cards見出し
            get
            {
                // Read-only and resolved from resources on each read; nothing is stored on the
                // control.
                return LocalizationUtility.GetResourceString("STR_CULTURAL_CARDS");
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("separator")]
        public string Separator
        {
            //Cultural Cards文章の区切り文字
            get
            {
                // Also read-only and looked up on each read; the client splits the card text with
                // it.
                return LocalizationUtility.GetResourceString("STR_B_SEMI_COLON");
            }
        }

        /// <summary>
        /// Set only in InitializeControlProperties, from the start parameter's Mode.
        /// </summary>
        [ClientPropertyName("modeType")]
        [ExtenderControlProperty]
        public int ModeType { get; set; }

        /// <summary>
        /// Holds the first map's id in the maps activity and an empty string in the single map
        /// activity. In that case the processor ignores the event arguments and reads the map from
        /// state.
        /// </summary>
        [ClientPropertyName("currentMapId")]
        [ExtenderControlProperty]
        public string CurrentMapId { get; set; }

        [ClientPropertyName("mapsMenuId")]
        [ExtenderControlProperty]
        public string MapsMenuId { get; set; }

        [ClientPropertyName("mapsButtonId")]
        [ExtenderControlProperty]
        public string MapsButtonId { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("mapTitleLabelId")]
        public string MapTitleLabelId { get; set; }

        [ClientPropertyName("layerListId")]
        [ExtenderControlProperty]
        public string LayerListId { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("miniMapPanelId")]
        public string MiniMapPanelId { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("zoomBarPanelId")]
        public string ZoomBarPanelId { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("levelZoomBarId")]
        public string LevelZoomBarId { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("visibleAreaPanelId")]
        public string VisibleAreaPanelId { get; set; }

        [ExtenderControlProperty]
        [ClientPropertyName("mapPanelId")]
        public string MapPanelId { get; set; }

        [ClientPropertyName("miniVisibleAreaPanelId")]
        [ExtenderControlProperty]
        public string MiniVisibleAreaPanelId { get; set; }

        /// <summary>
        /// Shares the processor's constant, so the event name the client sends always matches the
        /// case in the processor's OnProcessCallback switch.
        /// </summary>
        [ClientPropertyName("loadMapEventName")]
        [ExtenderControlProperty]
        public string LoadMapEventName => MapsSubActivityProcessor.LOAD_MAP_EVENT_NAME;
    }
}
