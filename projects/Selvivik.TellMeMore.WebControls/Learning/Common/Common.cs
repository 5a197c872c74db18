/*
 * Holds two serializable data shapes: a Medium pairs a MediumType with a reference string, and a
 * Sentence pairs a SelvivikId with transcriptions keyed by TranscriptionType, a translation and an
 * optional audio Medium. Both keep a parameterless constructor and settable properties, so they
 * can be filled property by property.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Selvivik.TellMeMore.BusinessData.Content.Global;
using Selvivik.TellMeMore.Types;
using Selvivik.Types;

namespace Selvivik.TellMeMore.WebControls.Learning.Common
{
    [Serializable]
    public class Medium
    {
        public Medium()
        {
        }

        public Medium(MediumType mediumType, string reference)
        {
            MediumType = mediumType;
            Reference = reference;
        }

        public MediumType MediumType { get; set; }

        public string Reference { get; set; }
    }
    
    [Serializable]
    public class Sentence
    {
        public Sentence()
        {
        }
        
        /// <summary>
        /// Leaves Audio null; the overload below also sets it.
        /// </summary>
        public Sentence(SelvivikId id, Dictionary<TranscriptionType, string> transcriptions, string translation)
        {
            Id = id;
            Transcriptions = transcriptions;
            Translation = translation;
        }

        public Sentence(SelvivikId id, Dictionary<TranscriptionType, string> transcriptions, string translation, Medium audio)
        {
            Id = id;
            Transcriptions = transcriptions;
            Translation = translation;
            Audio = audio;
        }

        public Medium Audio { get; set; }
        public SelvivikId Id { get; set; }

        /// <summary>
        /// The dictionary is stored as passed, not copied, so later changes made by the caller show
        /// through Transcriptions.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2227:CollectionPropertiesShouldBeReadOnly", Justification = "Design required for service exposition")]
        public Dictionary<TranscriptionType, string> Transcriptions { get; set; }
        public string Translation { get; set; }
    }
}
