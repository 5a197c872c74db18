using System;
using System.Collections.ObjectModel;
using System.Text;
using AjaxControlToolkit;
using Selvivik.TellMeMore.BusinessData.Content.GrammarExplanation;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Web.Common;
using Selvivik.TellMeMore.WebControls.Learning;
using Selvivik.Web.WebControls;

namespace Selvivik.Web.WebControls
{
	/// <summary>
	/// Grammar part template.
	/// </summary>
	[HtmlTemplateResource("Selvivik.TellMeMore.WebControls.Learning.GrammarExplanation.GrammarPartTemplate.GrammarPartTemplate.htm",
		"Selvivik.TellMeMore.WebControls")]
	public class GrammarPartTemplate : AjaxScriptControlBase
	{
		#region Field
		/// <summary>
		/// Represents the id of the grammar part control.
		/// </summary>
		private string _id;
		/// <summary>
		/// Represents the title string of a specific grammar point.
		/// </summary>
		private string _pointTitle;
		/// <summary>
		/// Represents the sub point information representing a specific sub grammar point.
		/// </summary>
		private string _subPointsInformation;
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of <see cref="GrammarPartTemplate"/> class.
		/// </summary>
		public GrammarPartTemplate()
		{}
		#endregion

		#region Property
		/// <summary>
		/// Gets or sets sub point count.
		/// </summary>
		/// <value>Represents sub point count.</value>
		private int SubPointCount { get; set; }

		/// <summary>
		/// Gets or sets the id of grammar point component client.
		/// </summary>
		[ExtenderControlProperty]
		[ClientPropertyName("id")]
        public string Id { get { return _id; } set { _id = value; } }

		/// <summary>
		/// Gets or sets the title of a specific grammar point.
		/// </summary>
		/// <value>Represents the title string of a specific grammar point.</value>
        public string PointTitle { get { return _pointTitle; } set { _pointTitle = value; } }
		/// <summary>
		/// Gets or sets the sub point information of a specific sub grammar point.
		/// </summary>
		/// <value>Represents the api representing a specific sub grammar point.</value>
        public string SubPointsInformation { get { return _subPointsInformation; } set { _subPointsInformation = value; } }

		/// <summary>
		/// Gets or sets activity data.
		/// </summary>
		/// <value>Represents the activity data.</value>
		public ActivityGrammarExplanation ActivityData { get; set; }

		/// <summary>
		/// Gets or sets sub activity data.
		/// </summary>
		/// <value>Represents the sub activity data.</value>
		public SubActivityGrammarExplanation SubActivityData { get; set; }
		/// <summary>
		/// Gets or sets course language.
		/// </summary>
		/// <value>Represents the course language.</value>
		public LanguageType CurrentLanguage { get; set; }

		/// <summary>
		/// Gets or sets grammar point count.
		/// </summary>
		/// <value>Represents the count of a specific grammar point.</value>
		private int GrammaraPartCount { get; set; }

		/// <summary>
		/// Gets or sets item translation enable property.
		/// </summary>
		/// <value>Represents the status of item translation.</value>
		public bool ItemTranslationEnable { get; set; }
		#endregion

		/// <summary>
		/// Get the image url list.
		/// </summary>
		/// <param name="subIndex">Sub index.</param>
		/// <returns>The image url.</returns>
		string GetWholePointInformation(int subIndex)
		{
			// This is HTML for one sub-point: a definition list with one image per distinct URL,
			// each followed by a division spacer.
			Collection<string> infor = GetImageUrl(subIndex);
			string exampleInformation = string.Empty;
			StringBuilder exampleString = new StringBuilder();
            exampleString.Append("<dl class='exampleArea'>");
			foreach (string information in infor)
			{
				exampleString.Append("<dd>");
				// The URL is placed inside single quotes without HTML encoding.
				exampleString.Append("<img src='" + information + "'>");
				exampleString.Append("</dd>");
				exampleString.Append("<dd class='division'></dd>");
			}

			// With no images the result is just an empty "<dl class='exampleArea'></dl>".
			exampleString.Append("</dl>");
			exampleInformation = exampleString.ToString();
			return exampleInformation;
		}

		/// <summary>
		/// Get point data.
		/// </summary>
		/// <param name="index">Sub index.</param>
		/// <returns>The grammar part list.</returns>
		Collection<string> GetImageUrl(int index)
		{
			// The values in SubPointList are 1-based while the index here is 0-based, so index 0
			// matches the entries equal to 1.
			int subIndex = index + 1;
			Collection<string> image = new Collection<string>();
			// GrammaraPartCount is taken from Parts.Count, so the loop covers every part,
			// including when it reads translations.
			for (int j = 0; j < GrammaraPartCount; j++)
			{
				GrammarPart reading = null;
                 if(CurrentLanguage == LanguageType.CourseLanguage)
                 {
                     reading = SubActivityData.GrammarPoint.Parts[j];
                 } 
                 else
                 {
                     // There may be fewer translations than parts. An index past the end leaves
                     // reading null and avoids a range exception.
                     if (j < SubActivityData.GrammarPoint.Translations.Count)
                     {
                         reading = SubActivityData.GrammarPoint.Translations[j];
                     }

                     // When there is no translation, the course-language part is used only if item
                     // translation is disabled. Otherwise that part is skipped.
                     if (reading == null && ItemTranslationEnable == false)
                     {
                         reading = SubActivityData.GrammarPoint.Parts[j];
                     }
                 }

                 if (reading != null)
				{
					// An index equal to SubPointCount, which is past the last sub-point, means
					// "whole point". In that case every available part image is included.
					if (index != SubPointCount)
					{
						foreach (int a in reading.SubPointList)
						{
							if (a == subIndex)
							{
								string sub = MediumUtility.GetGrammarImageAddress(reading.Image);
								// Duplicate URLs are skipped, so a part listed under the same
								// sub-point more than once gives one image.
								if (!image.Contains(sub))
								{
									image.Add(sub);
								}
							}
						}
					}
					else
					{
						// In the whole-point branch duplicates are not filtered, so parts that
						// share an image show it more than once.
						string sub = MediumUtility.GetGrammarImageAddress(reading.Image);
						image.Add(sub);
					}
				}
			}

			return image;
		}

		/// <summary>
		/// Create sub whole point of the html string.
		/// </summary>
		/// <returns>The sub whole point of the html string.</returns>
		private string CreateSubWholePointHtml()
		{
			string subHtml = string.Empty;
			StringBuilder subWholePointString = new StringBuilder();
			subWholePointString.Append("<div class='example'>");
			// Passing SubPointCount selects the whole-point branch, so this block shows every part
			// image.
			subWholePointString.Append(GetWholePointInformation(SubPointCount));
			subWholePointString.Append("</div>");
			subHtml = subWholePointString.ToString();
			return subHtml;
		}
		
		/// <summary>
		/// Create grammar link explanation html.
		/// </summary>
		public void CreateGrammarLinkExplanationHtml()
		{
			// With no sub-activity data, SubPointsInformation keeps its previous value, which is
			// null by default.
			if (SubActivityData != null)
			{
				// These counts must be set before the HTML is built, because GetImageUrl reads
				// both of them.
				SubPointCount = SubActivityData.GrammarPoint.SubPointTitles.Count;
				GrammaraPartCount = SubActivityData.GrammarPoint.Parts.Count;
				this.SubPointsInformation = CreateSubWholePointHtml();
			}
		}
	}
}
