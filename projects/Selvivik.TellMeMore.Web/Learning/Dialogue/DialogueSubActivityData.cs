/*
 * Copies a business-layer dialogue sub-activity into serializable classes. The constructor that
 * takes a SubActivityDialogue reads the image, video, separators, instruction, computer question
 * and answers. It writes them over fields that the parameterless constructor has already set to
 * empty strings and empty collections. Each answer becomes a DialogueAnswer_ holding its position,
 * an optional computer reply, its locutions and the next question index. Each sentence's
 * transcriptions are copied entry by entry into a new dictionary. this() must run first so that
 * ComputerQuestion and Answers exist before SetComputerQuestion and SetAnswers write into them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Selvivik.TellMeMore.Web.Learning.Dialogue
{
    [Serializable]
    internal class Sentence_
    {
        /// <summary>
        /// Starts with empty strings and an empty transcription dictionary, so a Sentence_ built
        /// without data has non-null text fields; Id keeps its default value.
        /// </summary>
        public Sentence_()
        {
            Translation = String.Empty;
            AudioReference = String.Empty;
            Transcriptions = new Dictionary<BusinessData.Content.Global.TranscriptionType, string>();
        }
        
        public Selvivik.Types.SelvivikId Id { get; set; }
        public String AudioReference { get; set; }
        public Dictionary<BusinessData.Content.Global.TranscriptionType, String> Transcriptions { get; set; }
        public String Translation { get; set; }
    }

    [Serializable]
    internal class Instruction_
    {
        public String DetailedText { get; set; }
        public String SyntheticText { get; set; }
        public String TipText { get; set; }
        public String TipTitle { get; set; }
    }

    [Serializable]
    internal class DialogueAnswer_
    {
        /// <summary>
        /// ComputerAnswer starts as an empty Sentence_ and is replaced with null by SetAnswers when
        /// the source answer has no computer reply, so readers must check it for null.
        /// </summary>
        public DialogueAnswer_()
        {
            ComputerAnswer = new Sentence_();
            Locutions = new Collection<Sentence_>();
        }
        
        /// <summary>
        /// Zero-based position of the answer in the source collection, taken from the SetAnswers
        /// loop counter.
        /// </summary>
        public Int32 AnswerIndex { get; set; }
        public Sentence_ ComputerAnswer { get; set; }
        public Collection<Sentence_> Locutions { get; set; }
        public Int32 NextQuestionIndex { get; set; }
    }

    [Serializable]
    internal class DialogueSubActivityData_
    {
        public DialogueSubActivityData_()
        {
            Answers = new Collection<DialogueAnswer_>();
            ComputerQuestion = new Sentence_();
            ImageReference = string.Empty;
            VideoReference = string.Empty;
        }

        public DialogueSubActivityData_(
            BusinessData.Content.Dialogue.SubActivityDialogue dialogueSubActivity) : this()
        {
            // A missing image or video is stored as the string "0" rather than left empty.
            ImageReference = dialogueSubActivity.Image == null ? "0" : dialogueSubActivity.Image.Reference;
            VideoReference = dialogueSubActivity.Video == null ? "0" : dialogueSubActivity.Video.Reference;
            LocutionsSeparator = dialogueSubActivity.LocutionsSeparator;
            LocalizedLocutionsSeparator = dialogueSubActivity.LocalizedLocutionsSeparator;
            // The instruction, question and each sentence's Audio are read without null checks, so
            // the source must supply them.
            SetInstruction(dialogueSubActivity.Instruction);
            SetComputerQuestion(dialogueSubActivity.ComputerQuestion);
            SetAnswers(dialogueSubActivity.Answers);
        }

        public Collection<DialogueAnswer_> Answers { get; private set; }
        public Sentence_ ComputerQuestion { get; private set; }
        public Instruction_ Instruction { get; set; }
        public String ImageReference { get; private set; }
        public String VideoReference { get; private set; }
        public String LocalizedLocutionsSeparator { get; set; }
        public String LocutionsSeparator { get; set; }

        /// <summary>
        /// Replaces Instruction with a new Instruction_ and copies the four text fields one to one.
        /// </summary>
        private void SetInstruction(BusinessData.Content.Global.Instruction instruction)
        {
            Instruction = new Instruction_();
            Instruction.DetailedText = instruction.DetailedText;
            Instruction.SyntheticText = instruction.SyntheticText;
            Instruction.TipText = instruction.TipText;
            Instruction.TipTitle = instruction.TipTitle;
        }

        /// <summary>
        /// Fills the ComputerQuestion object created by the parameterless constructor instead of
        /// creating a new one.
        /// </summary>
        private void SetComputerQuestion(BusinessData.Content.Global.Sentence sentence)
        {
            ComputerQuestion.Id = sentence.Id;
            ComputerQuestion.AudioReference = sentence.Audio.Reference;
            ComputerQuestion.Translation = sentence.Translation;
            CopyTranscriptions(sentence.Transcriptions, ComputerQuestion.Transcriptions);
        }

        private void SetAnswers(Collection<BusinessData.Content.Dialogue.DialogueAnswer> answers)
        {
            // Answers keep source order: three source answers become entries with AnswerIndex 0, 1
            // and 2, appended in that order.
            for (int answerIndex = 0; answerIndex < answers.Count; answerIndex++)
            {
                DialogueAnswer_ dialogueAnswer = new DialogueAnswer_();
                dialogueAnswer.AnswerIndex = answerIndex;
                if (answers[answerIndex].ComputerAnswer != null)
                {
                    dialogueAnswer.ComputerAnswer.Id = answers[answerIndex].ComputerAnswer.Id;
                    dialogueAnswer.ComputerAnswer.AudioReference = answers[answerIndex].ComputerAnswer.Audio.Reference;
                    dialogueAnswer.ComputerAnswer.Translation = answers[answerIndex].ComputerAnswer.Translation;
                    CopyTranscriptions(
                        answers[answerIndex].ComputerAnswer.Transcriptions,
                        dialogueAnswer.ComputerAnswer.Transcriptions);
                }
                else
                {
                    // Replaces the empty Sentence_ from the DialogueAnswer_ constructor, so a
                    // missing computer reply shows as null.
                    dialogueAnswer.ComputerAnswer = null;
                }

                foreach (BusinessData.Content.Global.Sentence locution in answers[answerIndex].Locutions)
                {
                    Sentence_ sentence = new Sentence_();
                    sentence.Id = locution.Id;
                    sentence.AudioReference = locution.Audio.Reference;
                    sentence.Translation = locution.Translation;
                    // The sentence is added before its transcriptions are copied. The collection
                    // holds the same object, so the copied entries still appear on the stored
                    // locution.
                    dialogueAnswer.Locutions.Add(sentence);
                    CopyTranscriptions(locution.Transcriptions, sentence.Transcriptions);
                }

                dialogueAnswer.NextQuestionIndex = answers[answerIndex].NextQuestionIndex;
                Answers.Add(dialogueAnswer);
            }
        }

        /// <summary>
        /// Adds each source entry to destination. Dictionary.Add throws ArgumentException on a key
        /// already present, so destination must start empty, as the freshly created dictionaries
        /// passed here do.
        /// </summary>
        private void CopyTranscriptions(
            Dictionary<BusinessData.Content.Global.TranscriptionType, String> source,
            Dictionary<BusinessData.Content.Global.TranscriptionType, String> destination)
        {
            foreach (KeyValuePair<BusinessData.Content.Global.TranscriptionType, String> entry in source)
            {
                destination.Add(entry.Key, entry.Value);
            }
        }
    }

}
