using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Selvivik.TellMeMore.BusinessData.Content.CulturalCards;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.BusinessData.Content.GrammarExplanation;
using Selvivik.TellMeMore.WebControls.Learning;

namespace Selvivik.TellMeMore.WebControls.Learning
{
    /// <summary>
    /// Menu.
    /// </summary>
    public class Menu
    {
        /// <summary>
        ///  MenuItem Click
        /// </summary>
        public const string MenuItemClick = "$find('{0}').MenuItemClick('{1}','{2}','{3}');";

        /// <summary>
        /// Gets or sets link.
        /// </summary>
        /// <value>Represents a link.</value>
        public Link Link { get; set; }

        /// <summary>
        /// Gets or sets submenus.
        /// </summary>
        /// <value>Represents submenus.</value>
        public Collection<Submenu> Submenus { get; set; }

        /// <summary>
        /// Get link menu item.
        /// </summary>
        /// <param name="link">Link.</param>
        /// <param name="clickOwnerId">Click owner id.</param>
        /// <param name="menuType">Menu type.</param>
        /// <returns>The popup menu item.</returns>
        public static PopupMenuItem GetLinkMenuItem(Link link, string clickOwnerId, string menuType)
        {
            PopupMenuItem item = new PopupMenuItem();
            item.Text = link.Title;
            item.Value = link.ActivityId.Value;
            // The values are escaped before being put into a JavaScript string in single quotes.
            item.ClientClickedJSFunction = string.Format(CultureInfo.CurrentCulture,
                MenuItemClick, clickOwnerId, EscapeScriptString(item.Text), EscapeScriptString(item.Value), menuType);

            return item;
        }
        /// <summary>
        /// Get level menu item.
        /// </summary>
        /// <param name="level">Library Level Name.</param>
        /// <param name="clickOwnerId">Click owner id.</param>
        /// <param name="menuType">Menu type.</param>
        /// <returns>The popup menu item.</returns>
        public static PopupMenuItem GetLevelMenuItem(LibraryLevelName level, string clickOwnerId, string menuType)
        {
            PopupMenuItem item = new PopupMenuItem();
            item.Text = level.LevelName;
            // The level is converted through Int16, so its value must fit in the range -32768 to
            // 32767 or the conversion throws.
            item.Value = Convert.ToInt16(level.LibraryLevel, CultureInfo.CurrentUICulture).ToString(CultureInfo.CurrentUICulture);
            item.ClientClickedJSFunction = string.Format(CultureInfo.CurrentCulture,
                MenuItemClick, clickOwnerId, EscapeScriptString(item.Text), EscapeScriptString(item.Value), menuType);

            return item;
        }
        /// <summary>
        /// Get category menu item.
        /// </summary> 
        /// <param name="category">Grammar point category.</param>
        /// <param name="clickOwnerId">Click owner id.</param>
        /// <param name="menuType">Menu type.</param>
        /// <param name="lanType">Language type.</param>
        /// <param name="language">Language.</param>
        /// <returns>The popup menu item.</returns>
        public static PopupMenuItem GetCategoryMenuItem(GrammarPointCategory category, string clickOwnerId, string menuType, LanguageType lanType, string language)
        {
            PopupMenuItem item = new PopupMenuItem();
            if (lanType == LanguageType.CourseLanguage)
            {
                // Foreign-language users get the phonetic roman transcription, and other users get
                // the translation. The indexer needs that transcription to be present.
                item.Text = category.Title.Transcriptions[TranscriptionType.PhoneticRoman];
            }
            else
            {
                item.Text = category.Title.Translation;
            }
            item.Value = category.Id.Value;

            // A category with subcategories becomes a parent entry with no click handler. Only
            // leaf entries call MenuItemClick.
            if (category.GrammarPointSubcategories.Count > 0)
            {
                Collection<PopupMenuItem> tempitems = getCateGroySubMenu(category, clickOwnerId, menuType, lanType, language);
                foreach (PopupMenuItem menu in tempitems)
                {
                    item.Items.Add(menu);
                }
            }
            else
            {
                item.ClientClickedJSFunction = string.Format(CultureInfo.CurrentCulture,
                    MenuItemClick, clickOwnerId, EscapeScriptString(item.Text), EscapeScriptString(item.Value), menuType);
            }
            return item;
        }
        /// <summary>
        /// Get categroy sub menu.
        /// </summary>
        /// <param name="categroy">Grammar point category.</param>
        /// <param name="clickOwnerId">Click owner id.</param>
        /// <param name="menuType">Menu type.</param>
        /// <param name="lanType">Language type.</param>
        /// <param name="language">Language.</param>
        /// <returns>The sub menu items.</returns>
        private static Collection<PopupMenuItem> getCateGroySubMenu(GrammarPointCategory categroy, string clickOwnerId, string menuType, LanguageType lanType, string language)
        {
            Collection<PopupMenuItem> items = new Collection<PopupMenuItem>();
            Collection<GrammarPointCategory> subitems = categroy.GrammarPointSubcategories;

            foreach (GrammarPointCategory subitem in subitems)
            {
                PopupMenuItem item = new PopupMenuItem();
                if (lanType == LanguageType.CourseLanguage)
                {
                    item.Text = subitem.Title.Transcriptions[TranscriptionType.PhoneticRoman];
                }
                else
                {
                    item.Text = subitem.Title.Translation;
                }
                item.Value = subitem.Id.Value;

                // A nested category gets its own full entry, as a single child under this item, so
                // the menu repeats the category name one level deeper.
                if (subitem.GrammarPointSubcategories.Count > 0)
                {
                    item.Items.Add(GetCategoryMenuItem(subitem, clickOwnerId, menuType, lanType, language));
                }
                else
                {
                    item.ClientClickedJSFunction = string.Format(CultureInfo.CurrentCulture,
                    MenuItemClick, clickOwnerId, EscapeScriptString(item.Text), EscapeScriptString(item.Value), menuType);
                }

                items.Add(item);
            }

            // An "all" entry with the parent id is appended after the subcategories so that the
            // whole category can be chosen.
            if (items.Count > 0)
            {
                PopupMenuItem all = new PopupMenuItem();
                all.Text = LocalizationUtility.GetResourceString("STR_SELECTION_ALL", language);
                all.Value = categroy.Id.Value;
                // The click label here always uses the phonetic roman transcription, whatever
                // lanType is, unlike the displayed text.
                all.ClientClickedJSFunction = string.Format(CultureInfo.CurrentCulture,
                    MenuItemClick, clickOwnerId, EscapeScriptString(categroy.Title.Transcriptions[TranscriptionType.PhoneticRoman]), EscapeScriptString(all.Value), menuType);
                items.Add(all);
            }
            return items;
        }
        /// <summary>
        /// Escapes a value for use inside a single-quoted JavaScript string.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <returns>The escaped value.</returns>
        private static string EscapeScriptString(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n");
        }
        /// <summary>
        /// Get theme menu item.
        /// </summary>
        /// <param name="theme">Theme.</param>
        /// <param name="type">Language type.</param>
        /// <returns>The popup menu item.</returns>
        public static PopupMenuItem GetThemeMenuItem(Theme theme, LanguageType type)
        {
            PopupMenuItem item = new PopupMenuItem();
            if (type == LanguageType.CourseLanguage)
            {
                item.Text = theme.Name.Transcriptions[TranscriptionType.PhoneticRoman];
            }
            else
            {
                item.Text = theme.Name.Translation;
            }

            item.Id = theme.Id.Value;
            Collection<PopupMenuItem> tempitems = GetCulturalCard(theme.CulturalCards, type);
            foreach (PopupMenuItem menu in tempitems)
            {
                item.Items.Add(menu);
            }

            // Theme entries post back to the server instead of calling a client function, so no
            // ClientClickedJSFunction is set.
            item.UsePostBack = true;

            return item;
        }
        /// <summary>
        /// Get CulturalCard.
        /// </summary>
        /// <param name="cards">Cards.</param>
        /// <param name="type">Language type.</param>
        /// <returns>The cultural card menu items.</returns>
        private static Collection<PopupMenuItem> GetCulturalCard(Collection<CulturalCardTitle> cards, LanguageType type)
        {
            Collection<PopupMenuItem> items = new Collection<PopupMenuItem>();
            foreach (CulturalCardTitle card in cards)
            {
                PopupMenuItem item = new PopupMenuItem();
                if (type == LanguageType.CourseLanguage)
                {
                    item.Text = card.Name.Transcriptions[TranscriptionType.PhoneticRoman];
                }
                else
                {
                    item.Text = card.Name.Translation;
                }

                // Cards set Id rather than Value and post back, matching the theme entries.
                item.Id = card.Id.Value;
                item.UsePostBack = true;

                items.Add(item);
            }

            return items;
        }
    }
}
