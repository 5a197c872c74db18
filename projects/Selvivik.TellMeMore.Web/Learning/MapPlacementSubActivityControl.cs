/*
 * Renders a map placement exercise. It draws a fixed-size map image, puts a labelled drop panel
 * beside each destination point, fills a source strip with draggable city labels, and adds two
 * buttons that run client-side script. InitializeControlProperties must run before LoadData,
 * because LoadData sets the URL of the image that step creates. LoadData fills the source strip
 * and stores the destination list, then places one drop panel per destination. For each panel it
 * picks the corner (tag position) whose label box scores lowest for crossing a map edge,
 * overlapping other points' candidate boxes and covering the zone around a point. The
 * ExtenderControlProperty members give the client script the client IDs of the extender, the
 * buttons and the panels, with the panel IDs joined by '|'.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Selvivik.TellMeMore.BusinessProcesses.Activities;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Solution;
using Selvivik.TellMeMore.BusinessData.Content.MapPlacement;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.WebControls;
using Selvivik.Web;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.BusinessData.Activities.Presentation.Mistakes;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.WebControls.Learning;
using AjaxControlToolkit;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web.WebControls.SelvivikButtonStrategies;
using Selvivik.TellMeMore.BusinessData.Activities.UserAnswers;

#endregion

namespace Selvivik.TellMeMore.Web.Learning
{
    /// <summary>
    /// Client behaviour comes from the named script resource, and callbacks are handled by
    /// MapPlacementSubActivityControlProcessor. All map geometry below is in pixels on a 520 by 390
    /// map.
    /// </summary>
    [ClientScriptResource("Selvivik.Web.WebControls.MapPlacementSubActivityControl", "Selvivik.TellMeMore.Web.Objects.UserControls.Learning.Training.MapPlacement.MapPlacementSubActivityControl.js")]
    [CallbackProcessor("Selvivik.TellMeMore.Web.Learning.MapPlacementSubActivityControlProcessor", "Selvivik.TellMeMore.WebApplication")]
    public class MapPlacementSubActivityControl : SubActivityControlBase<SubActivityMapPlacement>
    {
        #region Properties

        [ExtenderControlProperty]
        [ClientPropertyName("extenderId")]
        public string ExtenderId
        {
            get { return extDrapAndDrop.ClientID; }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("correctionButtonId")]
        public string CorrectionButtonId
        {
            get
            {
                return btnCorrection.ClientID;
            }
        }

        [ExtenderControlProperty]
        [ClientPropertyName("solutionButtonId")]
        public string SolutionButtonId
        {
            get
            {
                return btnSolution.ClientID;
            }
        }

        /// <summary>
        /// Reads the map panel's children in order. The map image is not a Panel and is skipped,
        /// and each outer panel built by AddCityPanelOnMap holds its MapPlacementPanel as its first
        /// child. The IDs are joined with '|' and the trailing separator is cut, so two panels give
        /// "a|b" and none give an empty string; the result is only filled after LoadData has run.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("targetPanels")]
        public string TargetPanels
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                foreach (Control control in pnlMap.Controls)
                {
                    Panel panel = control as Panel;
                    if (panel != null
                        && panel.Controls.Count > 0)
                    {
                        MapPlacementPanel mapPlacementPanel = panel.Controls[0] as MapPlacementPanel;
                        if (mapPlacementPanel != null)
                        {
                            builder.Append(mapPlacementPanel.ClientID);
                            builder.Append('|');
                        }
                    }
                }
                if (builder.Length > 0)
                {
                    return builder.ToString(0, builder.Length - 1);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Same '|'-joined form as TargetPanels, but here the MapPlacementPanels are direct
        /// children of the source panel, in the order LoadData added them, which follows
        /// SourceList.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("sourcePanels")]
        public string SourcePanels
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                foreach (Control control in pnlSource.Controls)
                {
                    MapPlacementPanel mapPlacementPanel = control as MapPlacementPanel;
                    if (mapPlacementPanel != null)
                    {
                        builder.Append(mapPlacementPanel.ClientID);
                        builder.Append('|');
                    }
                }
                if (builder.Length > 0)
                {
                    return builder.ToString(0, builder.Length - 1);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Set by LoadData from the data's Index and handed to the client script as
        /// subActivityDataIndex.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("subActivityDataIndex")]
        public int SubActivityDataIndex { get; set; }

        #endregion

        #region Members

        /// <summary>
        /// Map size in pixels. Destination percentages are scaled against these values, and the
        /// inline styles of the map panel and the image use the same numbers.
        /// </summary>
        private const int MAP_WIDTH = 520;
        private const int MAP_HEIGHT = 390;
        /// <summary>
        /// Outer box of a target label. The inner drop panel is this box shrunk by
        /// INNER_PANEL_OFFSET_X and INNER_PANEL_OFFSET_Y, which leaves a gap between the label and
        /// its point (see BuildRectangle).
        /// </summary>
        private const int TARGET_CITY_WIDTH = 109;
        private const int TARGET_CITY_HEIGHT = 38;
        private const int SOURCE_CITY_WIDTH = 110;
        private const int SOURCE_CITY_HEIGHT = 34;
        /// <summary>
        /// Half the side of the square kept clear around each destination point when label
        /// positions are scored.
        /// </summary>
        private const int CIRCLE_ZONE_RADIUS = 20;
        private const int INNER_PANEL_OFFSET_X = 4;
        private const int INNER_PANEL_OFFSET_Y = 9;
        /// <summary>
        /// Source labels of this length or longer are cut to 13 characters plus an ellipsis.
        /// </summary>
        private const int THRESHOLD_LENGTH = 15;

        /// <summary>
        /// Flipped by every FindBestTagPosition call to switch the order in which ties between
        /// corners are settled.
        /// </summary>
        private bool _loopFlag = true;

        private System.Web.UI.WebControls.Image _image;

        /// <summary>
        /// Set by LoadData before any target panel is built. The scoring methods iterate this list,
        /// so it must hold every destination, including the one being placed.
        /// </summary>
        private Collection<MapPosition> _destinationList;

        protected Label lblTitle;
        protected Panel pnlMap;
        protected Panel pnlSource;
        protected SelvivikButton btnSolution;
        protected SelvivikButton btnCorrection;
        protected DragAndDropExtender extDrapAndDrop;

        #endregion

        #region Override Methods

        protected override void InitializeControlProperties()
        {
            base.InitializeControlProperties();

            // The map panel is positioned relative so that the absolutely positioned image and
            // outer panels measure their left/top from its top-left corner.
            pnlMap.Style.Add(HtmlTextWriterStyle.Display, "block");
            pnlMap.Style.Add(HtmlTextWriterStyle.Position, "relative");
            pnlMap.Style.Add(HtmlTextWriterStyle.Width, new Unit(MAP_WIDTH, UnitType.Pixel).ToString(CultureInfo.CurrentCulture));
            pnlMap.Style.Add(HtmlTextWriterStyle.Height, new Unit(MAP_HEIGHT, UnitType.Pixel).ToString(CultureInfo.CurrentCulture));

            // The image is added first, so it is the first child of pnlMap; TargetPanels skips it
            // because it is not a Panel. It gets a fresh Guid ID on each call.
            _image = new System.Web.UI.WebControls.Image();
            _image.ID = Guid.NewGuid().ToString();
            _image.Style.Add(HtmlTextWriterStyle.Position, "absolute");
            _image.Style.Add(HtmlTextWriterStyle.Width, new Unit(MAP_WIDTH, UnitType.Pixel).ToString(CultureInfo.CurrentCulture));
            _image.Style.Add(HtmlTextWriterStyle.Height, new Unit(MAP_HEIGHT, UnitType.Pixel).ToString(CultureInfo.CurrentCulture));

            pnlMap.Controls.Add(_image);

            extDrapAndDrop.TargetControlID = UniqueID;
            extDrapAndDrop.RangeControlClientId = ClientID;

            btnCorrection.Text = LocalizationUtility.GetResourceString("STR_VALIDER");
            btnCorrection.StyleMode = SelvivikButtonStyle.Validation;
            btnCorrection.SetActiveCssClass("confirm");
            btnCorrection.SetActive(true);
            // Correction happens through client script: the button triggers correctUserAnswer() on
            // the script object bound to this control's client ID. The button starts with Visible
            // set to false.
            btnCorrection.SetStrategy(new ClientTriggerStrategy(ClientID, "correctUserAnswer()"));
            btnCorrection.Visible = false;
            btnCorrection.Attributes.Add("tooltipclass", "toolTipWithTitle");
            btnCorrection.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON_TITLE"));
            btnCorrection.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_VALIDATE_BUTTON"));

            btnSolution.Text = LocalizationUtility.GetResourceString("STR_SOLUTION");
            btnSolution.StyleMode = SelvivikButtonStyle.Validation;
            btnSolution.SetActiveCssClass("solution");
            btnSolution.SetActive(true);
            // Same set-up as the correction button, but the click triggers getSolution().
            btnSolution.SetStrategy(new ClientTriggerStrategy(ClientID, "getSolution()"));
            btnSolution.Visible = false;
            btnSolution.Attributes.Add("tooltipclass", "toolTipWithTitle");
            btnSolution.Attributes.Add("tooltiptitle", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TITLE"));
            btnSolution.Attributes.Add("tooltiptext", LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_SOLUTION_BUTTON_TEXTE"));
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds the exercise from data; call it once, after InitializeControlProperties. Each
        /// source label shows a sentence's Reference transcription and keeps that sentence's index
        /// in SourceList. The destination list is stored before any target panel is built, because
        /// position scoring reads it.
        /// </summary>
        public void LoadData(SubActivityMapPlacement data)
        {
            _image.ImageUrl = MediumUtility.GetPortableNetworkGraphicAddress(data.Image);
            // add the sourcelist
            for (int i = 0; i < data.SourceList.Count; i++)
            {
                Sentence sentence = data.SourceList[i];
                string cityName = sentence.Transcriptions[TranscriptionType.Reference];
                AddCityOnSource(cityName, i);
            }
            // add the destination list 
            _destinationList = data.DestinationList;
            // Panels are placed in list order. Since _loopFlag flips on every placement, ties
            // alternate from one destination to the next between preferring high and low corners.
            foreach (MapPosition position in _destinationList)
            {
                AddCityPanelOnMap(position);
            }

            SubActivityDataIndex = data.Index;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates one source slot, a MapPlacementPanel registered with the extender. The slot
        /// holds one draggable item that records the slot's client ID and the item's index in
        /// SourceList.
        /// </summary>
        private void AddCityOnSource(string text, int index)
        {
            MapPlacementPanel panel = new MapPlacementPanel();
            panel.ID = Guid.NewGuid().ToString();
            panel.IsFirstTimeLoaded = true;
            panel.IsSourcePanel = true;
            extDrapAndDrop.DragAndDropPanels.Add(panel);
            panel.Style[HtmlTextWriterStyle.Width] = new Unit(SOURCE_CITY_WIDTH, UnitType.Pixel).ToString();
            panel.Style[HtmlTextWriterStyle.Height] = new Unit(SOURCE_CITY_HEIGHT, UnitType.Pixel).ToString();
            // The panel is added to pnlSource before the item below reads panel.ClientID, so the
            // ID is taken once the panel sits in the control tree.
            pnlSource.Controls.Add(panel);

            MapPlacementItem item = new MapPlacementItem();
            item.ID = Guid.NewGuid().ToString();
            item.Text = text;
            item.ExtenderId = extDrapAndDrop.ClientID;
            item.InitialContainerClientId = panel.ClientID;
            item.InitialIndex = index;
            item.Style[HtmlTextWriterStyle.Width] = new Unit(SOURCE_CITY_WIDTH, UnitType.Pixel).ToString();
            item.Style[HtmlTextWriterStyle.Height] = new Unit(SOURCE_CITY_HEIGHT, UnitType.Pixel).ToString();
            item.Style[HtmlTextWriterStyle.Color] = "black";
            // Example: a 15-character name shows as its first 13 characters plus "..." and keeps
            // the full name in a tooltip, while names of up to 14 characters are shown whole.
            if (text.Length >= THRESHOLD_LENGTH)
            {
                item.Text = string.Format(CultureInfo.CurrentCulture, "{0}...", text.Substring(0, 13));
                TooltipControl.SetTooltip(item, text);
            }
            panel.DragAndDropItems.Add(item);
            panel.Controls.Add(item);
        }

        /// <summary>
        /// Places one drop target for a destination. An absolutely positioned outer box of
        /// TARGET_CITY size has one corner on the point, and inside it a smaller MapPlacementPanel
        /// is shifted away from that point. This makes the area scored by BuildRectangle exactly
        /// the area the inner panel covers.
        /// </summary>
        private void AddCityPanelOnMap(MapPosition position)
        {
            // Add outer panel
            Panel outerPanel = new Panel();
            outerPanel.ID = "ParentPanel_" + Guid.NewGuid().ToString();
            outerPanel.Style.Add(HtmlTextWriterStyle.Position, "absolute");
            // Z-index 1 keeps the label above the map image, which has no z-index set.
            outerPanel.Style.Add(HtmlTextWriterStyle.ZIndex, "1");
            TagPosition tagPosition = FindBestTagPosition(position);
            Rectangle outerRect = BuildOuterRectangle(position, tagPosition);
            outerPanel.Style.Add(HtmlTextWriterStyle.Left, new Unit(outerRect.Left, UnitType.Pixel).ToString());
            outerPanel.Style.Add(HtmlTextWriterStyle.Top, new Unit(outerRect.Top, UnitType.Pixel).ToString());
            outerPanel.Style.Add(HtmlTextWriterStyle.Width, new Unit(outerRect.Width, UnitType.Pixel).ToString());
            outerPanel.Style.Add(HtmlTextWriterStyle.Height, new Unit(outerRect.Height, UnitType.Pixel).ToString());

            // Add inner panel
            MapPlacementPanel panel = new MapPlacementPanel();
            panel.ID = "InnerPanel_" + Guid.NewGuid().ToString();
            panel.IsFirstTimeLoaded = true;
            panel.IsSourcePanel = false;
            panel.Style.Add(HtmlTextWriterStyle.Position, "absolute");
            panel.Style.Add(HtmlTextWriterStyle.Width, new Unit(outerRect.Width - INNER_PANEL_OFFSET_X, UnitType.Pixel).ToString());
            panel.Style.Add(HtmlTextWriterStyle.Height, new Unit(outerRect.Height - INNER_PANEL_OFFSET_Y, UnitType.Pixel).ToString());
            // The chosen corner reaches the client as a string; see BuildTagPositionString.
            panel.TagPosition = BuildTagPositionString(tagPosition);

            int left = 0;
            int top = 0;
            // The offsets push the inner panel to the side of the outer box that lies away from
            // the point. Example for RightLow: the outer box starts at the point (x, y), and the
            // inner panel at (x+4, y+9), which matches BuildRectangle's RightLow rectangle.
            if (tagPosition == TagPosition.LeftHigh)
            {
                left = 0;
                top = 0;
            }
            else if (tagPosition == TagPosition.LeftLow)
            {
                left = 0;
                top = INNER_PANEL_OFFSET_Y;
            }
            else if (tagPosition == TagPosition.RightHigh)
            {
                left = INNER_PANEL_OFFSET_X;
                top = 0;
            }
            else if (tagPosition == TagPosition.RightLow)
            {
                left = INNER_PANEL_OFFSET_X;
                top = INNER_PANEL_OFFSET_Y;
            }

            panel.Style.Add(HtmlTextWriterStyle.Left, new Unit(left, UnitType.Pixel).ToString());
            panel.Style.Add(HtmlTextWriterStyle.Top, new Unit(top, UnitType.Pixel).ToString());
            // Only the inner panel is registered with the extender; the outer Panel serves just to
            // position it.
            extDrapAndDrop.DragAndDropPanels.Add(panel);

            outerPanel.Controls.Add(panel);
            pnlMap.Controls.Add(outerPanel);
        }

        /// <summary>
        /// Scores all four corners and keeps the first one with the strictly lowest score, so on a
        /// tie the corner tried earlier wins. With _loopFlag true the order is RightHigh, LeftHigh,
        /// RightLow, LeftLow; with it false the order is RightLow, LeftLow, RightHigh, LeftHigh.
        /// The first score is always below Int32.MaxValue, so the result is never Unknown.
        /// </summary>
        private TagPosition FindBestTagPosition(MapPosition position)
        {
            int bestScore = Int32.MaxValue;
            TagPosition bestTagPosition = TagPosition.Unknown;

            // Determinate TagPosition (try to keep the ordering of tag positions -> logic loop & flag)
            if (_loopFlag)
            {
                int score = TagPositionScore(position, TagPosition.RightHigh);
                if (score < bestScore)
                {
                    bestScore = score;
                    bestTagPosition = TagPosition.RightHigh;
                }
                score = TagPositionScore(position, TagPosition.LeftHigh);
                if (score < bestScore)
                {
                    bestScore = score;
                    bestTagPosition = TagPosition.LeftHigh;
                }
                score = TagPositionScore(position, TagPosition.RightLow);
                if (score < bestScore)
                {
                    bestScore = score;
                    bestTagPosition = TagPosition.RightLow;
                }
                score = TagPositionScore(position, TagPosition.LeftLow);
                if (score < bestScore)
                {
                    bestScore = score;
                    bestTagPosition = TagPosition.LeftLow;
                }
            }
            else
            {
                int score = TagPositionScore(position, TagPosition.RightLow);
                if (score < bestScore)
                {
                    bestScore = score;
                    bestTagPosition = TagPosition.RightLow;
                }
                score = TagPositionScore(position, TagPosition.LeftLow);
                if (score < bestScore)
                {
                    bestScore = score;
                    bestTagPosition = TagPosition.LeftLow;
                }
                score = TagPositionScore(position, TagPosition.RightHigh);
                if (score < bestScore)
                {
                    bestScore = score;
                    bestTagPosition = TagPosition.RightHigh;
                }
                score = TagPositionScore(position, TagPosition.LeftHigh);
                if (score < bestScore)
                {
                    bestScore = score;
                    bestTagPosition = TagPosition.LeftHigh;
                }
            }

            // Flipped on every call, so successive destinations alternate which order settles
            // ties.
            _loopFlag = !_loopFlag;
            return bestTagPosition;
        }

        /// <summary>
        /// Lower is better. The point's own entry in _destinationList adds the same amount to every
        /// corner: 2 from IntersectOthers, since the candidate meets its own rectangle, and 3 from
        /// IntersectCircleZones, since every candidate overlaps the point's 40-pixel square. Only
        /// map edges and other points therefore change the choice.
        /// </summary>
        private int TagPositionScore(MapPosition position, TagPosition tagPosition)
        {
            Rectangle rectangle = BuildRectangle(position, tagPosition);
            int score = 0;
            score += IntersectBorders(rectangle);
            score += IntersectOthers(rectangle);
            score += IntersectCircleZones(rectangle);

            return score;
        }

        /// <summary>
        /// Adds 2 for each map edge the rectangle crosses. Example: a point at YPercent 0 gives y
        /// 0, so both High rectangles have Top -38 and score 2 here, while the Low ones score 0.
        /// </summary>
        private int IntersectBorders(Rectangle rectangle)
        {
            int score = 0;
            if (rectangle.Left < 0)
            {
                score += 2;
            }
            if (rectangle.Right > MAP_WIDTH)
            {
                score += 2;
            }
            if (rectangle.Top < 0)
            {
                score += 2;
            }
            if (rectangle.Bottom > MAP_HEIGHT)
            {
                score += 2;
            }
            return score;
        }

        /// <summary>
        /// Adds 2 for each of the four candidate rectangles of each destination that the rectangle
        /// overlaps, whatever corner that destination ends up with, so crowded areas are avoided
        /// before any placement is known.
        /// </summary>
        private int IntersectOthers(Rectangle rectangle)
        {
            int score = 0;
            foreach (MapPosition position in _destinationList)
            {
                if (rectangle.IntersectsWith(BuildRectangle(position, TagPosition.LeftHigh)))
                {
                    score += 2;
                }
                if (rectangle.IntersectsWith(BuildRectangle(position, TagPosition.LeftLow)))
                {
                    score += 2;
                }
                if (rectangle.IntersectsWith(BuildRectangle(position, TagPosition.RightHigh)))
                {
                    score += 2;
                }
                if (rectangle.IntersectsWith(BuildRectangle(position, TagPosition.RightLow)))
                {
                    score += 2;
                }
            }
            return score;
        }

        /// <summary>
        /// Each destination gets a square of side 2 * CIRCLE_ZONE_RADIUS (40 pixels) centred on its
        /// point. An overlap costs 3, more than one crossed edge or one label overlap.
        /// Rectangle.IntersectsWith does not count boxes that only touch.
        /// </summary>
        private int IntersectCircleZones(Rectangle rectangle)
        {
            int score = 0;
            foreach (MapPosition position in _destinationList)
            {
                Rectangle circle = new Rectangle((int)(MAP_WIDTH * position.XPercent / 100) - CIRCLE_ZONE_RADIUS, (int)(MAP_HEIGHT * position.YPercent / 100) - CIRCLE_ZONE_RADIUS, 2 * CIRCLE_ZONE_RADIUS, 2 * CIRCLE_ZONE_RADIUS);
                if (rectangle.IntersectsWith(circle))
                {
                    score += 3;
                }
            }
            return score;
        }

        /// <summary>
        /// Returns the inner-panel area for a corner: 105 by 29 pixels, set 4 pixels to the left or
        /// right of the point and 9 pixels above or below it. Example: a point at 50% by 10% is
        /// (260, 39); RightHigh gives X 264, Y 1, and LeftLow gives X 151, Y 48. Any other tag
        /// leaves X and Y at 0.
        /// </summary>
        private Rectangle BuildRectangle(MapPosition position, TagPosition tagPosition)
        {
            Rectangle rect = new Rectangle();
            rect.Width = TARGET_CITY_WIDTH - INNER_PANEL_OFFSET_X;
            rect.Height = TARGET_CITY_HEIGHT - INNER_PANEL_OFFSET_Y;

            int x = (int)(MAP_WIDTH * position.XPercent / 100);
            int y = (int)(MAP_HEIGHT * position.YPercent / 100);
            if (tagPosition == TagPosition.LeftHigh)
            {
                rect.X = x - TARGET_CITY_WIDTH;
                rect.Y = y - TARGET_CITY_HEIGHT;
            }
            else if (tagPosition == TagPosition.LeftLow)
            {
                rect.X = x - TARGET_CITY_WIDTH;
                rect.Y = y + INNER_PANEL_OFFSET_Y;
            }
            else if (tagPosition == TagPosition.RightHigh)
            {
                rect.X = x + INNER_PANEL_OFFSET_X;
                rect.Y = y - TARGET_CITY_HEIGHT;
            }
            else if (tagPosition == TagPosition.RightLow)
            {
                rect.X = x + INNER_PANEL_OFFSET_X;
                rect.Y = y + INNER_PANEL_OFFSET_Y;
            }
            return rect;
        }

        /// <summary>
        /// Uses the same corners as BuildRectangle but the full 109 by 38 box with no gap, so the
        /// point sits on one corner of the box; AddCityPanelOnMap then offsets the inner panel
        /// inside it.
        /// </summary>
        private Rectangle BuildOuterRectangle(MapPosition position, TagPosition tagPosition)
        {
            Rectangle rect = new Rectangle();
            rect.Width = TARGET_CITY_WIDTH;
            rect.Height = TARGET_CITY_HEIGHT;

            int x = (int)(MAP_WIDTH * position.XPercent / 100);
            int y = (int)(MAP_HEIGHT * position.YPercent / 100);
            if (tagPosition == TagPosition.LeftHigh)
            {
                rect.X = x - TARGET_CITY_WIDTH;
                rect.Y = y - TARGET_CITY_HEIGHT;
            }
            else if (tagPosition == TagPosition.LeftLow)
            {
                rect.X = x - TARGET_CITY_WIDTH;
                rect.Y = y;
            }
            else if (tagPosition == TagPosition.RightHigh)
            {
                rect.X = x;
                rect.Y = y - TARGET_CITY_HEIGHT;
            }
            else if (tagPosition == TagPosition.RightLow)
            {
                rect.X = x;
                rect.Y = y;
            }
            return rect;
        }

        /// <summary>
        /// Gives the corner name that is set as the inner panel's TagPosition. Unknown or any other
        /// value yields an empty string.
        /// </summary>
        private string BuildTagPositionString(TagPosition tagPosition)
        {
            if (tagPosition == TagPosition.LeftHigh)
            {
                return "leftHigh";
            }
            if (tagPosition == TagPosition.RightHigh)
            {
                return "rightHigh";
            }
            if (tagPosition == TagPosition.RightLow)
            {
                return "rightLow";
            }
            if (tagPosition == TagPosition.LeftLow)
            {
                return "leftLow";
            }
            return String.Empty;
        }



        #endregion
    }
}
