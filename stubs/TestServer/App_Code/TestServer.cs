// TestServer: a stand-in for the maker's test server, which the product reaches at its activation_url (t_products,
// through the entry service's GetUrlTestPositionning/Progression/Certification). It is not the maker's server.
// TestPositionning.aspx, TestProgression.aspx and TestCertification.aspx give a short multiple-choice test built
// from the sample's glossary (Content\D<discipline>\C000000\R1001: Glossary.di and the translations in glossary.acc);
// their ...Mark.aspx pages return, as plain text, the mark of the answers last posted to that test for that
// discipline, in the form the page that launched the test reads from SetScoreFromTmmBrowser (the desktop window's
// formTest_Closing fetches it): "correct/total" for the positioning and certification tests, a mark out of 10 for
// the progression test. Nothing is returned before answers are posted. The maker's other pages that the product links
// (the entry service's live support, registration, FAQ, store and weekly lesson; the product's FAQ, editor site and
// updates addresses, which run-site.sh points here) each answer with a plain page that says what it stands for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Web;
using System.Web.UI;
using Selvivik.EditorialContent.Exploitation;
using Selvivik.EditorialContent.Exploitation.GlossaryClasses;

namespace TestServer
{
    public class TestPage : Page
    {
        private static readonly Dictionary<string, string> LastMarks = new Dictionary<string, string>();

        protected override void Render(HtmlTextWriter writer)
        {
            string name = Path.GetFileNameWithoutExtension(Request.FilePath);
            bool markPage = name.EndsWith("Mark", StringComparison.Ordinal);
            string test = markPage ? name.Substring(0, name.Length - 4) : name;
            int discipline;
            int.TryParse(Request.QueryString["discipline"], out discipline);
            string key = test + "/" + discipline;
            if (markPage)
            {
                Response.ContentType = "text/plain";
                lock (LastMarks)
                {
                    string mark;
                    writer.Write(LastMarks.TryGetValue(key, out mark) ? mark : string.Empty);
                }
                return;
            }

            List<string[]> questions = Questions(discipline, Request.QueryString["language"] == "2" ? "fr-FR" : "en-GB");
            writer.Write("<html><head><title>" + test + "</title></head><body><h1>" + test + "</h1>");
            if (Request.HttpMethod == "POST")
            {
                int correct = questions.Count(q => Request.Form[q[0]] == q[1]);
                string mark = test == "TestProgression"
                    ? (questions.Count == 0 ? 0 : 10.0 * correct / questions.Count).ToString("0.#", CultureInfo.InvariantCulture)
                    : correct + "/" + questions.Count;
                lock (LastMarks)
                {
                    LastMarks[key] = mark;
                }
                writer.Write("<p id=\"mark\">" + mark + "</p></body></html>");
                return;
            }
            writer.Write("<form method=\"post\">");
            foreach (string[] q in questions)
            {
                writer.Write("<fieldset><legend>" + HttpUtility.HtmlEncode(q[0]) + "</legend>");
                for (int i = 2; i < q.Length; i++)
                {
                    writer.Write("<label><input type=\"radio\" name=\"" + HttpUtility.HtmlAttributeEncode(q[0]) + "\" value=\"" +
                                 HttpUtility.HtmlAttributeEncode(q[i]) + "\" />" + HttpUtility.HtmlEncode(q[i]) + "</label> ");
                }
                writer.Write("</fieldset>");
            }
            writer.Write("<input type=\"submit\" value=\"OK\" /></form></body></html>");
        }

        /// <summary>One question a glossary word: { word, its translation, the translations of every word (the choices) }.</summary>
        private static List<string[]> Questions(int discipline, string language)
        {
            string folder = Path.Combine(ConfigurationManager.AppSettings["ContentPath"], "D" + discipline.ToString("00", CultureInfo.InvariantCulture), "C000000", "R1001");
            var words = new SortedDictionary<string, string>(StringComparer.Ordinal);
            if (!File.Exists(Path.Combine(folder, "Glossary.di")))
            {
                return new List<string[]>();
            }
            NeutralFormList list;
            using (FileStream fs = File.OpenRead(Path.Combine(folder, "Glossary.di")))
            {
                list = (NeutralFormList)new BinaryFormatter().Deserialize(fs);
            }
            byte[] acc = File.ReadAllBytes(Path.Combine(folder, "glossary.acc"));
            foreach (NeutralForm form in list.NeutralFormCollection.Values)
            {
                TranslationDictionary translations;
                using (MemoryStream ms = new MemoryStream(acc, form.TranslationBegin, form.TranslationSize))
                {
                    translations = (TranslationDictionary)new BinaryFormatter().Deserialize(ms);
                }
                IList texts = (IList)(translations.Translations[language] ?? translations.Translations.Values.Cast<object>().FirstOrDefault());
                if (texts != null && texts.Count > 0)
                {
                    words[form.Writing] = (string)texts[0];
                }
            }
            string[] choices = words.Values.OrderBy(v => v, StringComparer.Ordinal).ToArray();
            return words.Take(5).Select(w => new[] { w.Key, w.Value }.Concat(choices).ToArray()).ToList();
        }
    }

    public class ServicePage : Page
    {
        private static readonly Dictionary<string, string> Services = new Dictionary<string, string>
        {
            { "LiveSupport", "live support" }, { "OnlineRecord", "online registration" }, { "OnlineFaq", "online FAQ" },
            { "OnlineStore", "online store" }, { "WeeklyLesson", "weekly lesson (EuroNews)" }, { "EditorSite", "web site" },
            { "Updates", "product updates" },
        };

        protected override void Render(HtmlTextWriter writer)
        {
            string name = Path.GetFileNameWithoutExtension(Request.FilePath);
            writer.Write("<html><head><title>" + name + "</title></head><body><h1>" + name + "</h1><p id=\"service\">A stand-in for the maker's "
                         + Services[name] + ": this test server is not the maker's and offers no service.</p></body></html>");
        }
    }
}
