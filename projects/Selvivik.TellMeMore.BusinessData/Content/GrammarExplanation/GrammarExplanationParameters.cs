/*
 * Holds the parameters of a grammar explanation activity on top of ActivityParameters: a
 * collection of grammar point ids and two instruction text ids. The type is [Serializable], so all
 * three fields are carried when an instance is serialized.
 */
using System.Runtime.Serialization;
using System;
using System.Collections.ObjectModel;
using Selvivik.Types;
using Selvivik.TellMeMore.Types;

namespace Selvivik.TellMeMore.BusinessData.Content.GrammarExplanation
{
    /// <summary>
    /// Activity parameter that opens the grammar explanations on a given list of grammar points, with the resource ids
    /// of the instruction to show.
    /// </summary>
    [Serializable]
    public class GrammarExplanationParameters : ActivityParameters
    {
        private Collection<SelvivikId> _grammarPoints;
        private string _instructionSyntheticTextId;
        private string _instructionDetailedTextId;

        public Collection<SelvivikId> GrammarPoints
        {
            get { return _grammarPoints; }
            set { _grammarPoints = value; }
        }

        public string InstructionSyntheticTextId
        {
            get { return _instructionSyntheticTextId; }
            set { _instructionSyntheticTextId = value; }
        }

        public string InstructionDetailedTextId
        {
            get { return _instructionDetailedTextId; }
            set { _instructionDetailedTextId = value; }
        }

        /// <summary>
        /// Starts with an empty collection and empty strings rather than nulls, so callers can add
        /// points or read the ids without null checks; the setters still accept null.
        /// </summary>
        public GrammarExplanationParameters()
        {
            _grammarPoints = new Collection<SelvivikId>();
            _instructionSyntheticTextId = string.Empty;
            _instructionDetailedTextId = string.Empty;
        }
    }
}
