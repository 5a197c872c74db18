/*
 * Builds the popup menu for the pedagogical tools: grammar, conjugation, listening and
 * pronunciation items, added in that order. Each item gets a short _type attribute, localized
 * text, and a localized tooltip title and body. Each item is also kept in a named property, so
 * callers can reach a specific item without searching the collection.
 */
using System.ComponentModel.Design.Serialization;
using Selvivik.Web.WebControls;
using Selvivik.TellMeMore.Localization;
using Selvivik.TellMeMore.WebControls;
using System.Collections.ObjectModel;


namespace Selvivik.TellMeMore.Web.Learning
{
    public class PedagogicalToolsMenuItemCollection : Collection<PopupMenuItem>
    {
        public PedagogicalToolsMenuItemCollection()
        {
            Grammar = new PopupMenuItem();
            // Besides the text, the _type element attribute is the only per-item marker set here.
            // It distinguishes the four items by a short code.
            Grammar.AddElementAttribute("_type", "gramr");
            Grammar.Text = LocalizationUtility.GetResourceString("STR_GRAMMAR_EXPLANATIONS");
            TooltipControl.SetTooltip(Grammar, LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_GRAMMAR_ITEM_Title"), LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_GRAMMAR_ITEM_Text"));
            Add(Grammar);

            Conjugation = new PopupMenuItem();
            Conjugation.AddElementAttribute("_type", "conj");
            Conjugation.Text = LocalizationUtility.GetResourceString("STR_CONJUGATION");
            TooltipControl.SetTooltip(Conjugation, LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_CONJUGATION_ITEM_Title"), LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_CONJUGATION_ITEM_Text"));
            Add(Conjugation);

            PlaySound = new PopupMenuItem();
            PlaySound.AddElementAttribute("_type", "sound");
            PlaySound.Text = LocalizationUtility.GetResourceString("STR_HELP_LISTEN");
            TooltipControl.SetTooltip(PlaySound, LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_LISTEN_ITEM_Title"), LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_LISTEN_ITEM_Text"));
            Add(PlaySound);

            Pronunciation = new PopupMenuItem();
            Pronunciation.AddElementAttribute("_type", "proun");
            Pronunciation.Text = LocalizationUtility.GetResourceString("STR_HELP_PRONOUNCE");
            TooltipControl.SetTooltip(Pronunciation, LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_PRONUNCE_ITEM_Title"), LocalizationUtility.GetResourceString("STR_HELP_TOOLTIP_PRONUNCE_ITEM_Text"));
            Add(Pronunciation);
        }
        /// <summary>
        /// Setting one of these properties replaces only the reference held here. The collection
        /// still contains the item that the constructor added.
        /// </summary>
        public PopupMenuItem Conjugation { get; set; }
        public PopupMenuItem Grammar { get; set; }
        public PopupMenuItem Pronunciation { get; set; }
        public PopupMenuItem PlaySound { get; set; }
    }
}
