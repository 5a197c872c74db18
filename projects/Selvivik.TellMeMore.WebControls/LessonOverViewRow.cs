/*
 * Holds the data for one overview line and turns it into table rows. LessonOverviewRow carries the
 * text, the suggested flag, done and success percentages, and the server trigger that a click on
 * the row's link raises. ActivityRow adds an exercise count and export flags.
 * LessonOverViewRowFactory builds a RowControl of CellControls from a SequenceRow or an
 * ActivityRow. It picks CSS classes from IsSuggested, IsFinished and IsCorrectedFinished, puts a
 * SelvivikButton link in the first cell and ProgressBarControls in the percentage cells. The panel
 * calls CreateTitleRow, then CreateRow once per item, then CreateEmptyRow for an odd right column.
 */
using System;
using Selvivik.Web.WebControls;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Globalization;
using System.Web;
using Selvivik.TellMeMore.Types;
using Selvivik.TellMeMore.Localization;
using Selvivik.Web;


namespace Selvivik.TellMeMore.WebControls
{
    /// <summary>
    /// ServerTrigger is typed object here but cast to Control by the factory, so it must hold a
    /// Control or null.
    /// </summary>
    [Serializable]
    public class LessonOverviewRow
    {
        public string Text
        {
            get;
            set;
        }

        public bool IsSuggested
        {
            get;
            set;
        }

        /// <summary>
        /// The field stays null until the setter runs, so DonePercent must be assigned, even with
        /// null, before IsFinished or the factory reads it; the same holds for SuccessPercent.
        /// </summary>
        private PercentView _donePercent;
        public PercentView DonePercent
        {
            get { return _donePercent; }
            // A null assignment is replaced by an empty PercentView so IsFinished and the progress
            // bars can read Value without a null check.
            set { _donePercent = value == null ? new PercentView() : value; }
        }

        private PercentView _successPercent;
        public PercentView SuccessPercent
        {
            get { return _successPercent; }
            set { _successPercent = value == null ? new PercentView() : value; }
        }


        /// <summary>
        /// Copied onto the link button together with ServerTriggerEventArgs, which is added to the
        /// button as a single argument entry.
        /// </summary>
        public string ServerTriggerEventName
        {
            get;
            set;
        }

        public string ServerTriggerEventArgs
        {
            get;
            set;
        }


        public object ServerTrigger
        {
            get;
            set;
        }

        public bool IsFinished
        {
            get
            {
                // A Value of 1 or more counts as complete, for example 1.0 means fully done.
                if (DonePercent.Value >= 1)
                {
                    return true;
                }
                return false;
            }
        }

        public bool IsCorrectedFinished
        {
            get
            {
                // Same threshold as IsFinished, applied to the success percentage.
                if (SuccessPercent.Value >= 1)
                {
                    return true;
                }
                return false;
            }
        }
    }

    [Serializable]
    public class ActivityRow : LessonOverviewRow
    {
        /// <summary>
        /// Formatted into the link text through the STR_EXERCISE_NUMBER resource pattern;
        /// SequenceRow links show only Text.
        /// </summary>
        public int CountOfExercise
        {
            get;
            set;
        }

        public bool IsSupported
        {
            get;
            set;
        }

        /// <summary>
        /// When set, the factory adds the hidden export indicator span and appends au="1" to the
        /// row's ExtendProperties.
        /// </summary>
        public bool AudioExportEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// When set, the factory adds the hidden export indicator span and appends pda="1" to the
        /// row's ExtendProperties.
        /// </summary>
        public bool PDAExportEnabled
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Builds the table rows for the overview panel; SequenceRow gets four columns (title,
    /// duration, done, success) and ActivityRow gets three (title, done, success).
    /// </summary>
    class LessonOverViewRowFactory
    {
        /// <summary>
        /// CSS class names written onto the rows and cells. The "current" classes mark the
        /// suggested row, and the finished classes replace only the first column class.
        /// </summary>
        public const string Csscaption = "caption";
        public const string CssLessonCap = "lessonCap";
        public const string CssDuration = "duration";
        public const string CssLesson = "lesson";
        public const string CssActivities = "activities";
        public const string CssDone = "done";
        public const string CssSuccess = "success";
        public const string CssCurrentFirst = "currentFirst";
        public const string CssCurrent = "current";
        public const string CssCurrentDone = "currentDone";
        public const string CssCurrentSuccess = "currentSuccess";
        public const string CssFinished = "finished";
        public const string CssActivitiesfinished = "activitiesfinished";
        public const string CssCurrentFinished = "currentFinished";
        public const string CssSequenceCorrectedFinished = "sequenceCorrectFinished";
        public const string CssActivitiesCorrrectedFinished = "activitiesCorrectFinished";
        public const string CssCurrentCorrectedFinished = "currentCorrectFinished";

        public const string CssRowHover = "hover";

        public const string CssProcessTooltip = "tooltip";
        /// <summary>
        /// HTML entity used as content for the filler row's first cell and for the hidden export
        /// indicator.
        /// </summary>
        public const string HtmlSpace = "&nbsp;";

        /// <summary>
        /// This closes the span that the caller's markup opens and opens a new span with class {2}
        /// for the exercise count, so the link renders as two spans.
        /// </summary>
        public const string LinkTextFormat = "{0}</span><span class=\"{2}\">{1}";
        /// <summary>
        /// Fills placeholder {2} of LinkTextFormat, so the exercise count gets its own span class.
        /// </summary>
        public const string CssExerciseNumber = "exnum";

        /// <summary>
        /// The factory exposes only static members, and the private constructor keeps it from being
        /// created elsewhere.
        /// </summary>
        private LessonOverViewRowFactory()
        {
        }

        /// <summary>
        /// The "as" casts also match subclasses of SequenceRow or ActivityRow. SequenceRow is
        /// tested first, so a type that derives from both paths is not possible, but the order
        /// decides which builder runs.
        /// </summary>
        public static RowControl CreateRow(LessonOverviewRow dataRow)
        {
            // Any other row type gives an empty RowControl rather than an error.
            SequenceRow sequenceRow = dataRow as SequenceRow;
            if (sequenceRow != null)
            {
                return CreateSequenceRow(sequenceRow);
            }
            ActivityRow activityRow = dataRow as ActivityRow;
            if (activityRow != null)
            {
                return CreateAcitivityRow(activityRow);
            }
            return new RowControl();
        }

        /// <summary>
        /// Unlike CreateRow, this compares exact types, so a subclass of ActivityRow gets a data
        /// row from CreateRow but an empty caption RowControl here; CreateEmptyRow behaves the same
        /// way.
        /// </summary>
        public static RowControl CreateTitleRow(string[] titleText, Type rowType)
        {
            if (rowType == typeof(SequenceRow))
            {
                return CreateSequenceTitleRow(titleText);
            }
            if (rowType == typeof(ActivityRow))
            {
                return CreateActivityTitleRow(titleText);
            }
            return new RowControl();
        }

        public static RowControl CreateEmptyRow(Type rowType)
        {
            if (rowType == typeof(SequenceRow))
            {
                return CreateSequenceEmptyRow();
            }
            if (rowType == typeof(ActivityRow))
            {
                return CreateActivityEmptyRow();
            }
            return new RowControl();
        }

        /// <summary>
        /// Title order matches the data row's cells: text, done, then success.
        /// </summary>
        private static RowControl CreateActivityTitleRow(string[] titleText)
        {
            RowControl result = new RowControl();
            result.CssClass = Csscaption;
            // With fewer than three titles the caption row is returned without cells.
            if (titleText.Length >= 3)
            {
                CellControl colone = new CellControl();
                colone.CssClass = CssLessonCap;
                colone.Text = titleText[0];
                CellControl coltwo = new CellControl();
                coltwo.CssClass = CssDone;
                coltwo.Text = titleText[1];
                CellControl colthree = new CellControl();
                colthree.CssClass = CssSuccess;
                colthree.Text = titleText[2];
                result.AddCell(colone);
                result.AddCell(coltwo);
                result.AddCell(colthree);
            }

            return result;
        }

        /// <summary>
        /// Title order matches the data row's cells: text, duration, done, then success.
        /// </summary>
        private static RowControl CreateSequenceTitleRow(string[] titleText)
        {
            RowControl result = new RowControl();
            result.CssClass = Csscaption;
            // With fewer than four titles the caption row is returned without cells.
            if (titleText.Length >= 4)
            {
                CellControl colone = new CellControl();
                colone.CssClass = CssLessonCap;
                colone.Text = titleText[0];
                CellControl coltwo = new CellControl();
                coltwo.CssClass = CssDuration;
                coltwo.Text = titleText[1];
                CellControl colthree = new CellControl();
                colthree.CssClass = CssDone;
                colthree.Text = titleText[2];
                CellControl colfour = new CellControl();
                colfour.CssClass = CssSuccess;
                colfour.Text = titleText[3];
                result.AddCell(colone);
                result.AddCell(coltwo);
                result.AddCell(colthree);
                result.AddCell(colfour);
            }

            return result;
        }

        private static RowControl CreateAcitivityRow(ActivityRow dataRow)
        {
            string colOneCssClass = CssActivities;
            string colTwoCssClass = CssDone;
            string colThreeCssClass = CssSuccess;
            // The suggested row uses the "current" classes; a finished row then overrides only the
            // first column class.
            if (dataRow.IsSuggested)
            {
                colOneCssClass = CssCurrentFirst;
                colTwoCssClass = CssCurrentDone;
                colThreeCssClass = CssCurrentSuccess;
            }
            // For a finished row, full success picks the corrected-finished class; otherwise the
            // plain finished class is used, each with its own suggested variant.
            if (dataRow.IsFinished)
            {
                // For example, a suggested row with Done 1.0 and Success 0.5 ends with
                // currentFinished, currentDone and currentSuccess, while the same row with Success
                // 1.0 gets currentCorrectFinished in the first column.
                if (!dataRow.IsCorrectedFinished)
                {
                    colOneCssClass = CssActivitiesfinished;
                    if (dataRow.IsSuggested)
                    {
                        colOneCssClass = CssCurrentFinished;
                    }
                }
                else
                {
                    colOneCssClass = CssActivitiesCorrrectedFinished;
                    if (dataRow.IsSuggested)
                    {
                        colOneCssClass = CssCurrentCorrectedFinished;
                    }
                }
            }
            SelvivikButton linkControl = new SelvivikButton();

            // The exercise count is formatted with the invariant culture, then inserted into the
            // localized pattern STR_EXERCISE_NUMBER.
            string exNumText = string.Format(CultureInfo.CurrentCulture, LocalizationUtility.GetResourceString("STR_EXERCISE_NUMBER"), new object[] { dataRow.CountOfExercise.ToString(CultureInfo.InvariantCulture) });
            // With Text "Unit" and a formatted count N, this gives "Unit</span><span
            // class=\"exnum\">N"; Text is inserted as given, without encoding.
            string text = string.Format(CultureInfo.CurrentUICulture, LinkTextFormat, dataRow.Text, exNumText, CssExerciseNumber);

            linkControl.SetText(text);
            linkControl.SetInactiveCssClass("");
            linkControl.SetActive(false);
            linkControl.ServerTriggerEventArgs.Add(dataRow.ServerTriggerEventArgs);
            // The cast throws InvalidCastException if ServerTrigger holds an object that is not a
            // Control; a null stays null.
            linkControl.ServerTrigger = (Control)dataRow.ServerTrigger;
            linkControl.ServerTriggerEventName = dataRow.ServerTriggerEventName;
            CellControl firestcell = new CellControl();
            firestcell.CssClass = colOneCssClass;
            firestcell.Add(linkControl);
            // A hidden placeholder span marks rows that allow any export; the au and pda row
            // attributes below tell which kinds.
            if (dataRow.AudioExportEnabled || dataRow.PDAExportEnabled)
            {
                System.Web.UI.HtmlControls.HtmlGenericControl hintControl = new System.Web.UI.HtmlControls.HtmlGenericControl("span");
                hintControl.Attributes["class"] = "exportIndicator";
                hintControl.Style.Add(HtmlTextWriterStyle.Display, "none");
                hintControl.InnerHtml = HtmlSpace;
                firestcell.AddSide(hintControl);
            }

            ProgressBarControl processbar = new ProgressBarControl();
            // Each row uses the same IDs, "doneProcess" and "succProcess"; they stay apart only
            // through their naming containers.
            processbar.ID = "doneProcess";
            // The bar takes its fill from Value, and its tooltip comes from the PercentView's
            // Text.
            processbar.PercentValue = dataRow.DonePercent.Value;
            SetProgressBarTooltip(processbar, dataRow.DonePercent.Text);
            CellControl secondcell = new CellControl();
            secondcell.CssClass = colTwoCssClass;
            secondcell.Add(processbar);

            ProgressBarControl processbar2 = new ProgressBarControl();
            processbar2.ID = "succProcess";
            processbar2.PercentValue = dataRow.SuccessPercent.Value;
            SetProgressBarTooltip(processbar2, dataRow.SuccessPercent.Text);
            CellControl thirdcell = new CellControl();
            thirdcell.CssClass = colThreeCssClass;
            thirdcell.Add(processbar2);

            RowControl result = new RowControl();
            // Only data rows get the hover class: title rows use caption, and filler rows set no
            // class.
            result.CssClass = CssRowHover;
            result.AddCell(firestcell);
            result.AddCell(secondcell);
            result.AddCell(thirdcell);
            // Both flags append in turn, so a row with both ends with ExtendProperties " au=\"1\"
            // pda=\"1\"".
            if (dataRow.AudioExportEnabled)
            {
                result.ExtendProperties += " au=\"1\"";
            }
            if (dataRow.PDAExportEnabled)
            {
                result.ExtendProperties += " pda=\"1\"";
            }
            return result;
        }

        private static RowControl CreateSequenceRow(SequenceRow dataRow)
        {
            // Differs from the activity row in three ways: there is a duration column, the plain
            // finished class is "finished" instead of "activitiesfinished", and the link text has
            // no exercise count or export marking.
            string colOneCssClass = CssLesson;
            string colTwoCssClass = CssDuration;
            string colThreeCssClass = CssDone;
            string colFourCssClass = CssSuccess;
            if (dataRow.IsSuggested)
            {
                colOneCssClass = CssCurrentFirst;
                colTwoCssClass = CssCurrent;
                colThreeCssClass = CssCurrentDone;
                colFourCssClass = CssCurrentSuccess;
            }
            if (dataRow.IsFinished)
            {
                if (!dataRow.IsCorrectedFinished)
                {
                    colOneCssClass = CssFinished;
                    if (dataRow.IsSuggested)
                    {
                        colOneCssClass = CssCurrentFinished;
                    }
                }
                else
                {
                    colOneCssClass = CssSequenceCorrectedFinished;
                    if (dataRow.IsSuggested)
                    {
                        colOneCssClass = CssCurrentCorrectedFinished;
                    }
                }
            }

            SelvivikButton firestLinkControl = new SelvivikButton();
            firestLinkControl.SetText(dataRow.Text);
            firestLinkControl.SetInactiveCssClass("");
            firestLinkControl.SetActive(false);
            firestLinkControl.ServerTriggerEventArgs.Add(dataRow.ServerTriggerEventArgs);
            firestLinkControl.ServerTrigger = (Control)dataRow.ServerTrigger;
            firestLinkControl.ServerTriggerEventName = dataRow.ServerTriggerEventName;
            CellControl firestcell = new CellControl();
            firestcell.CssClass = colOneCssClass;
            firestcell.Add(firestLinkControl);

            CellControl secondcell = new CellControl();
            secondcell.CssClass = colTwoCssClass;
            // Duration is written as plain cell text, not as a control.
            secondcell.Text = dataRow.Duration;

            ProgressBarControl processbar = new ProgressBarControl();
            processbar.ID = "doneProcess";
            processbar.PercentValue = dataRow.DonePercent.Value;
            SetProgressBarTooltip(processbar, dataRow.DonePercent.Text);
            CellControl thirdcell = new CellControl();
            thirdcell.CssClass = colThreeCssClass;
            thirdcell.Add(processbar);

            ProgressBarControl processbar2 = new ProgressBarControl();
            processbar2.ID = "succProcess";
            processbar2.PercentValue = dataRow.SuccessPercent.Value;
            SetProgressBarTooltip(processbar2, dataRow.SuccessPercent.Text);
            CellControl fourthcell = new CellControl();
            fourthcell.CssClass = colFourCssClass;
            fourthcell.Add(processbar2);

            // The cells are added in the same order as CreateSequenceTitleRow's captions, so the
            // columns line up under their titles.
            RowControl result = new RowControl();
            result.CssClass = CssRowHover;
            result.AddCell(firestcell);
            result.AddCell(secondcell);
            result.AddCell(thirdcell);
            result.AddCell(fourthcell);

            return result;
        }

        private static RowControl CreateActivityEmptyRow()
        {
            // The filler row keeps the column classes for the progress columns so an odd right
            // column lines up with the left.
            string colOneCssClass = string.Empty;
            string colTwoCssClass = CssDone;
            string colThreeCssClass = CssSuccess;
            CellControl firestcell = new CellControl();
            firestcell.CssClass = colOneCssClass;
            firestcell.Text = HtmlSpace;
            CellControl secondcell = new CellControl();
            secondcell.CssClass = colTwoCssClass;
            CellControl thirdcell = new CellControl();
            thirdcell.CssClass = colThreeCssClass;

            RowControl result = new RowControl();
            result.AddCell(firestcell);
            result.AddCell(secondcell);
            result.AddCell(thirdcell);
            return result;
        }

        private static RowControl CreateSequenceEmptyRow()
        {
            // Only the first cell gets content, a non-breaking space; the duration cell stays
            // empty and unclassed, and the done and success cells keep their classes.
            string colOneCssClass = string.Empty;
            string colTwoCssClass = string.Empty;
            string colThreeCssClass = CssDone;
            string colFourCssClass = CssSuccess;

            CellControl firestcell = new CellControl();
            firestcell.CssClass = colOneCssClass;
            firestcell.Text = HtmlSpace;
            CellControl secondcell = new CellControl();
            secondcell.CssClass = colTwoCssClass;
            CellControl thirdcell = new CellControl();
            thirdcell.CssClass = colThreeCssClass;
            CellControl fourthcell = new CellControl();
            fourthcell.CssClass = colFourCssClass;

            RowControl result = new RowControl();
            result.AddCell(firestcell);
            result.AddCell(secondcell);
            result.AddCell(thirdcell);
            result.AddCell(fourthcell);

            return result;
        }


        /// <summary>
        /// Stores the tooltip class and text as attributes on the bar.
        /// </summary>
        public static void SetProgressBarTooltip(ProgressBarControl bar, string value)
        {
            // This is called once per progress bar, with the PercentView's Text as the value.
            bar.Attributes.Add("tooltipclass", CssProcessTooltip);
            bar.Attributes.Add("tooltiptext", value);
        }

    }
}
