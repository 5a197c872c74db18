using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Selvivik.LanguageRules
{
	/// <summary>
	/// Manages all the global constants and culture specific rules for the program.
	/// </summary>
	public static class CultureRules
	{
		#region Constants for keyboard style

		private static string[] _keyboardAZERTY = { "AZERTYUIOP", "QSDFGHJKLM", "WXCVBN" };
		private static string[] _keyboardQWERTY = { "QWERTYUIOP", "ASDFGHJKL", "ZXCVBNM" };
		private static string[] _keyboardQWERTZ = { "QWERTZUIOP", "ASDFGHJKL", "YXCVBNM" };

		#endregion Constants for keyboard style

		#region Constants for global punctuation rules

		/// <summary>
		/// Returned punctuation marks.
		/// </summary>
		private const string _punctuation = ".?!" + "\u2026";
		private static string _punctuations = ".!?:;,-¡¿" + '\u2026' + '_' + '/';

		/// <summary>
		/// Spaces for expressing INCLUDING Tabs, CR, LF, vertical tab, and non-breaking spaces.
		/// </summary>
		private static readonly string _spaces = "\f\n\r\t" + '\v' + " \u00A0" + '\u2003' + '\u2002' + '\u3000';
		private static readonly string _regularSpaces = "\t" + '\v' + " \u00A0" + '\u2003' + '\u2002' + '\u3000';
		private static readonly string _wordSeparators = _punctuation + _spaces;

		private const string _endOfSentenceCharacters = ".?!" + "\u2026";

		#endregion Constants for global punctuation rules

		#region Format Text

		/// <summary>
		/// Makes sure that the first character of the text is Uppercase.
		/// </summary>
		/// <param name="text">The text to format.</param>
		/// <returns>The formatted text.</returns>
		public static string FormatTextForBeginningOfSentence(string text, string language)
		{
			//Checking if the given entry was correct.
			if (string.IsNullOrEmpty(text))
				return string.Empty;

			char firstChar = text[0];
			if(firstChar == '¿' || firstChar == '¡')
			{
				if (text.Length < 2)
					return firstChar.ToString() ;
				return firstChar.ToString() + char.ToUpper(text[1], CultureInfo.GetCultureInfo(language)).ToString() + text.Substring(2);
			}

			return char.ToUpper(firstChar, CultureInfo.GetCultureInfo(language)).ToString() + text.Substring(1);
		}

		/// <summary>
		/// Makes sure that the text ends with a punctuation mark if there isn't already one at the end.
		/// </summary>
		/// <param name="text">The text to format.</param>
		/// <returns>The formatted text.</returns>
		public static string FormatTextForEndOfSentence( string text)
		{
			//Checking if the given entry was correct.
			if (string.IsNullOrEmpty(text))
				return string.Empty;

			//If not ends with punctuation, add one.
			if (!IsPunctuation(text[text.Length - 1]))
				return text + '.';
			return text;
		}

		/// <summary>
		/// Indicates if the character to check is a Punctuation
		/// </summary>
		/// <param name="charToCheck">The character to check</param>
		/// <returns>True if the character is a Punctuation.</returns>
		public static bool IsPunctuation(char charToCheck)
		{
			return _punctuations.Contains(charToCheck.ToString());
		}

		/// <summary>
		/// Indicates if the character to check is a Punctuation or a space character
		/// </summary>
		/// <param name="charToCheck">The character to check</param>
		/// <returns>True if the character is a Punctuation or a space character.</returns>
		public static bool IsPunctuationOrSpace(char charToCheck)
		{
			string charToCheckString = charToCheck.ToString();
			return (_punctuations.Contains(charToCheckString) ||
				_spaces.Contains(charToCheckString));
		}

		/// <summary>
		/// Strips all Spaces and replace multiple spaces by simple ones.
		/// </summary>
		/// <param name="stringToClean">String to clean</param>
		/// <returns>Cleaned string</returns>
		public static string StripSpacesFromString(string stringToClean)
		{
			return StripCharactersFromString(stringToClean, _spaces);
		}

        /// <summary>
        /// Trims the given characters and replaces every run of them by a single space.
        /// </summary>
        /// <param name="stringToClean">String to clean</param>
        /// <param name="listOfCharactersToStrip">The additional characters that are being stripped.</param>
        /// <returns>Cleaned string</returns>
		private static string StripCharactersFromString(string stringToClean, string listOfCharactersToStrip)
		{
			//Replaces any kind of spaces and punctuation with a the simple space
			
			// TT 252332
			return Regex.Replace(stringToClean.Trim(listOfCharactersToStrip.ToCharArray()),
				"[" + listOfCharactersToStrip.Replace("-", "\\-") + "]+", " ");
		}

		/// <summary>
		/// Count the numbers of words in a sentence
		/// </summary>
		/// <param name="text">Sentence to count</param>
		/// <returns>Number of words in the sentence</returns>
		public static int CountWordsInText(string text)
		{
            //#{VALIDATED}{LANGUAGE}
            //Only works with language using spaces as separators

            //First strips the text
			string stippedText = StripCharactersFromString(text, _wordSeparators);

			if (string.IsNullOrEmpty(stippedText))
				return 0;
			
			int nbWordsCounted = 1;

			//According to punctuation calculates the number of words in text
			foreach (char c in stippedText)
			{
				if (_wordSeparators.Contains(c.ToString()))
					nbWordsCounted++;
			}

			return nbWordsCounted;
		}

		#endregion Format Text

		/// <summary>
		/// Returns the space for the given language.  Languages that need a non-standard space are Chinese and Japanese.
		/// </summary>
		/// <param name="language">Language.</param>
		/// <returns></returns>
		public static string GetSpace(string language)
		{
			CultureInfo culture = new CultureInfo(language);
			//#{TOLOCALIZE}
			switch (culture.TwoLetterISOLanguageName)
			{
				// For Chinese and Japanese:
				// The space is a unicode char 12288.
				// It doesn't have to be typed every time.
				case "zh" :
				case "ja" :
					return "\u3000";
				default :
					return " ";
			}
		}
		
		/// <summary>
		/// Return the standard lower case letters for the given language.
		/// </summary>
		/// <param name="language">Language.</param>
		/// <returns>Lower case letters for the language.</returns>
		public static string GetStandardLowerCaseLetters(string language)
		{
			CultureInfo culture = new CultureInfo(language);

			switch (culture.TwoLetterISOLanguageName)
			{
				case "en" :
				case "fr" :
                case "it" :
                case "es" :
                case "nl" :
                case "de" :
					return "abcdefghijklmnopqrstuvwxyz";
				// These values are missing
				case "ar" :
				case "ja" :
				case "zh" :
					throw new NotImplementedException ("The standard lower case letters of " + language + " is not implemented.");
				default :
					throw new NotImplementedException ("The standard lower case letters of " + language + " is not implemented.");
			}
		}

		/// <summary>
		/// Returns the standard uppercase letters for the given language.
		/// </summary>
		/// <param name="language">Language.</param>
		/// <returns>Upper case letters for the language.</returns>
		public static string GetStandardUpperCaseLetters(string language)
		{
			CultureInfo culture = new CultureInfo(language);

			switch (culture.TwoLetterISOLanguageName)
			{
				case "en" :
				case "fr" :
                case "it" :
                case "es" :
                case "nl" :
                case "de" :
					return "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
				// These values are missing
				case "ar" :
				case "ja" :
				case "zh" :
					throw new NotImplementedException ("The standard upper case letters of " + language + " is not implemented.");
				default :
					throw new NotImplementedException ("The standard upper case letters of " + language + " is not implemented.");
			}
		}
		
		/// <summary>
		/// Get the layout of the keyboard by rows.
		/// </summary>
		/// <param name="language">Language of the keyboard.</param>
		/// <returns>Keys layaout by rows.</returns>
		public static Collection<string> GetKeyboardRowsLayout(string language)
		{
			//#{TOLOCALIZE}
			switch (language)
			{
				// French languages use the AZERTY keyboard for letters
				case "fr-FR" :
				case "fr-BE" :
					return new Collection<string>(_keyboardAZERTY);

				// These languages use the QWERTZ keyboard for letters
				case "fr-LU" :
				case "de-AT" :
				case "de-DE" :
				case "de-LI" :
				case "de-LU" :
				case "de-CH" :
                case "ro-RO" :
                case "hu-HU" :
					return new Collection<string>(_keyboardQWERTZ);

				// For every other language
				default :
					return new Collection<string>(_keyboardQWERTY);
			}
		}

		/// <summary>
		/// Return the collection of all possible prefixes for Glossary
		/// i.e. none, one or many).
		/// </summary>
		/// <returns>A Collection with all the possibility for this language.</returns>
		public static Collection<string> GetUppercaseWordPrefixesForGlossary(string language)
		{
			Collection<string> uppercaseWordPrefixesForGlossary = new Collection<string>();

			//#{TOLOCALIZE}
			switch (language)
			{
				//French prefixes
				case "fr-FR" :	//French from Metropolitan France 
				case "fr-CA" :	//French from Canada
					uppercaseWordPrefixesForGlossary.Add("SE ");
					uppercaseWordPrefixesForGlossary.Add("S'");
					break;

				//English prefixes
				case "en-US" :	//English from United States
				case "en-GB" :	//English from UK
				case "en-CA" :	//English from Canada
					uppercaseWordPrefixesForGlossary.Add("TO ");
					break;
				//German prefixes
				case "de-DE" :
					uppercaseWordPrefixesForGlossary.Add("SICH ");
					break;
				//Dutch prefixes
				case "nl-NL" :
					uppercaseWordPrefixesForGlossary.Add("ZICH ");
					break;
				default:
					break;
			}

			return uppercaseWordPrefixesForGlossary;
		}

		/// <summary>
		/// Clean the searched pattern of the uppercase words prefixes. And place every required prefixes
		/// in a collection, which is returned. If there wasn't any required prefixes, an empty string
		/// is added to the collection.
		/// </summary>
		/// <param name="pattern">Pattern to clean.</param>
		/// <param name="language">Language of the pattern.</param>
		/// <returns>Required uppercase words prefixes for Glossary</returns>
		/// <reference>NUMI 101: Glossary - Algorithms - Pattern recognition</reference>
		public static Collection<string> CleanSearchPatternAndGetGlossaryPrefixes(ref string pattern, string language)
		{
			Collection<string> prefixes = GetUppercaseWordPrefixesForGlossary (language);
			//Pattern is in upper case
			//#{TOLOCALIZE}
			string upperPattern = pattern.ToUpper(new CultureInfo(language)).TrimStart(Spaces);
			string prefixFound = null;

			//Loop the prefixes collection
			for (int i = 0 ; i < prefixes.Count ; ++i)
			{
				//If a prefix was found in the glossary
				if (upperPattern.StartsWith(prefixes[i]))
				{
					//Store it
					prefixFound = prefixes[i];
					//Stop lookup
					break;
				}
			}
			//If no prefixes were found, add an empty string at the start of the collection
			//Reference: NUMI 101, Language Studio
			if (string.IsNullOrEmpty(prefixFound))
			{
				pattern = upperPattern.Trim(Spaces);
				prefixes.Insert (0, string.Empty);
			}
				else //If a prefix was found, clean the pattern and insert it in the collection
			{
				pattern = upperPattern.Substring(prefixFound.Length).Trim(Spaces);
				prefixes.Clear();
				prefixes.Add(prefixFound);
			}

			return prefixes;
		}

		/// <summary>
		/// Split a text into sentences.
		/// </summary>
		/// <param name="text">Contains the text to split.</param>
		/// <returns>Array that contains the sentences parsed out of the text.</returns>
		public static Collection<string> SplitTextIntoSentences (string text)
		{
			Collection<string> splitedSentences = new Collection<string> ();
			int EndOfSentence = -1;

			text = StripCharactersFromString (text, _regularSpaces);

			do
			{
				text = text.Substring (EndOfSentence + 1);
				text = text.TrimStart (new char [] {});

				EndOfSentence = text.IndexOfAny (_endOfSentenceCharacters.ToCharArray ());

				if (EndOfSentence!= -1)
				{
					while ( (EndOfSentence + 1<text.Length) &&
						((text[EndOfSentence+1]=='.')||(text[EndOfSentence+1]=='?')||(text[EndOfSentence+1]=='!')||
							(text[EndOfSentence+1]=='"')||(text[EndOfSentence+1]=='»')||
							(text[EndOfSentence+1]=='\u2019')||(text[EndOfSentence + 1] == '\u201D')))
						EndOfSentence++;
					
					string subString = text.Substring (0, EndOfSentence + 1);

					subString = subString.TrimEnd (new char [] {});

					splitedSentences.Add (subString);
				}
			}
			while (EndOfSentence != -1);

			text = text.TrimStart (new char [] {});

			if (text != string.Empty)
				splitedSentences.Add (text);

			return splitedSentences;
		}

		/// <summary>
		/// Correct a text for typing mistakes based on spacing rules for a given language.
		/// </summary>
		/// <param name="text">The text to correct</param>
		/// <param name="culture">The culture of the text</param>
		/// <returns>The corrected text</returns>
		/// <reference>NUMI 101: Glossary - Algorithms - Pattern recognition</reference>
		/// <reference>NUMI 101: Pre-Defined Responses.doc</reference>
		public static string CorrectMisTypedText(string text, string culture)
		{
			string result = StripSpacesFromString(text);

			if (string.IsNullOrEmpty(result))
				return result;

			// Replace the ellipsis by a single character
			result = result.Replace("...", "\u2026");

			//Remove all duplicated punctuations except question marks and exclamation marks
			foreach (char punctuation in _punctuations)
			{
				if (punctuation == '!' || punctuation == '?')
					continue;

				result = EliminateDuplicatedChars(result, punctuation.ToString());
			}

			// Here's how all of these functions work, because they're a little
			// complex...
			//
			// Use IndexOf to locate the current punctuation

			// If SpaceBefore
			//		See if there's a space before it
			//		If not, insert one
			// else If NoSpace
			//		See if there's a space before it
			//		If so, remove it
			//
			// If SpaceAfter
			//		See if there's a space after it
			//		If not, insert one, set current position
			// else If NoSpace
			//		See if there's a space after it
			//		If so, remove it, set current position
			//
			// Use current position, if valid to calculate start for next IndexOf

			// Load all the rules for a single punctuation for the given country
			Dictionary<char, SinglePunctuationSpacingRule> singlePunctuationRules =
				PunctuationUtils.GetSinglePunctuationRulesForLanguage(culture);

			// Loop through every punctuation mark in the given text and make
			// corrections based on the spacing rules.
			foreach (char punctuationMark in singlePunctuationRules.Keys)
			{
				int indexOfPunctuation = result.IndexOf(punctuationMark);

				while (indexOfPunctuation >= 0 && indexOfPunctuation < result.Length)
				{
					// Character Before the punctuationMark
					if (indexOfPunctuation > 0)
					{
						switch (singlePunctuationRules[punctuationMark].SpaceBefore)
						{
							case SpaceCondition.Yes :

								// If there's no space add one
								if (result[indexOfPunctuation - 1] != ' ')
								{
									// Add a space before punctuation
									result = result.Insert(indexOfPunctuation, " ");
									indexOfPunctuation++;
								}

								break;

							case SpaceCondition.No :

								// No Space before commas, remove the space if it's there
								if (result[indexOfPunctuation - 1] == ' ')
								{
									// Remove the space before the punctuation mark
									result = result.Remove(indexOfPunctuation - 1, 1);
									indexOfPunctuation--;
								}

								break;

							case SpaceCondition.NoUnlessBeforeComma :

								//In NumbersUtilities, there's no space needed
								//There's a space for commas and semi-colons, remove them if necessary
								//For this punctuation mark, ("nnn" ,"nnn"), not "nnn"  , "nnn"
								if (indexOfPunctuation > 1)
								{
									if (result[indexOfPunctuation - 1] == ',')
									{
										//Add a space before the ","
										result = result.Insert(indexOfPunctuation, " ");
										indexOfPunctuation++;
									}
									else if (result[indexOfPunctuation - 1] == ' ' &&
										indexOfPunctuation > 1 && result[indexOfPunctuation - 2] != ',')
									{
										// Remove the space before the punctuation mark
										result = result.Remove(indexOfPunctuation - 1, 1);
										indexOfPunctuation--;
									}
								}
									
								break;
						}

					}

					// Character After the punctuationMark
					if (indexOfPunctuation < result.Length - 1)
					{
						switch (singlePunctuationRules[punctuationMark].SpaceAfter)
						{
							case SpaceCondition.Yes :

								// If there's no space add one
								if (result[indexOfPunctuation + 1] != ' ')
								{
									// Add a space after punctuation
									result = result.Insert(indexOfPunctuation + 1, " ");
									indexOfPunctuation++;
								}

								break;

							case SpaceCondition.No :

								//No Space after commas, remove the space if it's there
								if (result[indexOfPunctuation + 1] == ' ')
								{
									// Remove the space after the punctuation mark
									result = result.Remove(indexOfPunctuation + 1, 1);
								}

								break;

							case SpaceCondition.YesUnlessFollowedByOtherPunctuation:

								// There's no need of a space between "nnn"),
								// but there's a space when followed by comma,
								// semi-colon or another opening: "nnn" ), "nnn" ; or "nnn" (
								// We shouldn't have more than 3 characters following the closing
								// parenthesis spaces
								// There's also need of space when followed by questions mark: "nnn" ?

								if (result[indexOfPunctuation + 1] != ' ' &&
									result[indexOfPunctuation + 1] != ',' &&
									result[indexOfPunctuation + 1] != ';' && result[indexOfPunctuation + 1] != '.')
								{
									// Add a space before punctuation
									result = result.Insert(indexOfPunctuation + 1, " ");
									indexOfPunctuation++;
								}
								else if (result[indexOfPunctuation + 1] == ' ' &&
									result[indexOfPunctuation + 1] == ',' &&
									result[indexOfPunctuation + 1] == ';' && result[indexOfPunctuation + 1] == '.')
								{
									// Remove the space before the punctuation mark
									result = result.Remove(indexOfPunctuation + 1, 1);
								}
								break;
						}
					}

					if (indexOfPunctuation < result.Length)
						indexOfPunctuation = result.IndexOf(punctuationMark, indexOfPunctuation + 1);
				}
			}

			// Get the list of all the paired punctuation rules for the given language
			Dictionary<char, PairedPunctuationSpacingRule> pairedPunctuationRules =
				PunctuationUtils.GetPairedPunctuationRulesForLanguage(culture);

			// Loop through every punctuation mark in the given text and make
			// corrections based on the spacing rules.
			// The first of each pair of symbols is considered an "opening,"
			// the second a "closing" in the steps below
			foreach (char punctuationMark in pairedPunctuationRules.Keys)
			{
				int indexOfPunctuation = result.IndexOf(punctuationMark);
				bool isOpeningCharacter = true;

				while (indexOfPunctuation >= 0 && indexOfPunctuation < result.Length)
				{
					//
					// Test if the actual punctuation char is an "opening"
					//
					if (isOpeningCharacter)
					{
						//
						// SpaceBeforeOpening
						//
						// Character Before the Opening punctuationMark
						if (indexOfPunctuation > 0)
						{
							switch (pairedPunctuationRules[punctuationMark].SpaceBeforeOpening)
							{
								case SpaceCondition.Yes:

									// If there's no space add one
									if (result[indexOfPunctuation - 1] != ' ')
									{
										// Add a space before punctuation
										result = result.Insert(indexOfPunctuation, " ");
										indexOfPunctuation++;
									}

									break;

								case SpaceCondition.No:

									// No Space before commas, remove the space if it's there
									if (result[indexOfPunctuation - 1] == ' ')
									{
										// Remove the space before the punctuation mark
										result = result.Remove(indexOfPunctuation - 1, 1);
										indexOfPunctuation--;
									}

									break;

								case SpaceCondition.NoUnlessBeforeComma:

									//In NumbersUtilities, there's no space needed
									//There's a space for commas and semi-colons, remove them if necessary
									//For this punctuation mark, ("nnn" ,"nnn"), not "nnn"  , "nnn"
									if (indexOfPunctuation > 1)
									{
										if (result[indexOfPunctuation - 1] == ',')
										{
											//Add a space before the ","
											result = result.Insert(indexOfPunctuation, " ");
											indexOfPunctuation++;
										}
										else if (result[indexOfPunctuation - 1] == ' ' &&
											indexOfPunctuation > 1 && result[indexOfPunctuation - 2] != ',')
										{
											// Remove the space before the punctuation mark
											result = result.Remove(indexOfPunctuation - 1, 1);
											indexOfPunctuation--;
										}
									}

									break;
							}
						}

						// Character After the punctuationMark
						if (indexOfPunctuation < result.Length - 1)
						{
							//
							// SpaceAfterOpening
							//
							switch (pairedPunctuationRules[punctuationMark].SpaceAfterOpening)
							{
								case SpaceCondition.Yes:

									// If there's no space add one
									if (result[indexOfPunctuation + 1] != ' ')
									{
										// Add a space after punctuation
										result = result.Insert(indexOfPunctuation + 1, " ");
										indexOfPunctuation++;
									}

									break;

								case SpaceCondition.No:

									// No Space after commas, remove the space if it's there
									if (result[indexOfPunctuation + 1] == ' ')
									{
										// Remove the space after the punctuation mark
										result = result.Remove(indexOfPunctuation + 1, 1);
									}

									break;

								case SpaceCondition.YesUnlessFollowedByOtherPunctuation:

									//There is no need for a space between "(nnn", but there's a need
									//for a space when the suite is a ")"
									if (result[indexOfPunctuation + 1] != ' ' &&
										result[indexOfPunctuation + 1] != ',' && result[indexOfPunctuation + 1] != '.')
									{
										// Add a space before punctuation
										result = result.Insert(indexOfPunctuation + 1, " ");
										indexOfPunctuation++;
									}
									else if (result[indexOfPunctuation + 1] == ' ' && indexOfPunctuation + 2 < result.Length &&
										(result[indexOfPunctuation + 2] == ',' || result[indexOfPunctuation + 2] == '.'))
									{
										// Remove the space before the punctuation that follows
										result = result.Remove(indexOfPunctuation + 1, 1);
									}

									break;
							}
						}
					}
					else
					{
						//
						// SpaceBeforeClosing
						//
						// Character Before the Closing punctuationMark
						if (indexOfPunctuation > 0)
						{
							switch (pairedPunctuationRules[punctuationMark].SpaceBeforeClosing)
							{
								case SpaceCondition.Yes:

									// If there's no space add one
									if (result[indexOfPunctuation - 1] != ' ')
									{
										// Add a space before punctuation
										result = result.Insert(indexOfPunctuation, " ");
										indexOfPunctuation++;
									}

									break;

								case SpaceCondition.No:

									// No Space before commas, remove the space if it's there
									if (result[indexOfPunctuation - 1] == ' ')
									{
										// Remove the space before the punctuation mark
										result = result.Remove(indexOfPunctuation - 1, 1);
										indexOfPunctuation--;
									}

									break;

								case SpaceCondition.NoUnlessBeforeComma:

									//In NumbersUtilities, there's no space needed
									//There's a space for commas and semi-colons, remove them if necessary
									//For this punctuation mark, ("nnn" ,"nnn"), not "nnn"  , "nnn"
									if (indexOfPunctuation > 1)
									{
										if (result[indexOfPunctuation - 1] == ',')
										{
											//Add a space before the ","
											result = result.Insert(indexOfPunctuation, " ");
											indexOfPunctuation++;
										}
										else if (result[indexOfPunctuation - 1] == ' ' &&
											indexOfPunctuation > 1 && result[indexOfPunctuation - 2] != ',')
										{
											// Remove the space before the punctuation mark
											result = result.Remove(indexOfPunctuation - 1, 1);
											indexOfPunctuation--;
										}
									}

									break;
							}
						}


						// Character After the punctuationMark
						if (indexOfPunctuation < result.Length - 1)
						{
							PairedPunctuationSpacingRule rule = pairedPunctuationRules[punctuationMark];
							switch (rule.SpaceAfterClosing)
							{
								case SpaceCondition.Yes :

									// If there's no space add one
									if (result[indexOfPunctuation + 1] != ' ')
									{
										// Add a space after punctuation
										result = result.Insert(indexOfPunctuation + 1, " ");
										indexOfPunctuation++;
									}

									break;

								case SpaceCondition.No:

									// No Space after commas, remove the space if it's there
									if (result[indexOfPunctuation + 1] == ' ')
									{
										// Remove the space after the punctuation mark
										result = result.Remove(indexOfPunctuation + 1, 1);
									}

									break;

								case SpaceCondition.YesUnlessFollowedByOtherPunctuation:

									// There's no need of a space between "nnn"),
									// but there's a space when followed by comma,
									// semi-colon or another opening: "nnn" ), "nnn" ; or "nnn" (
									// We shouldn't have more than 3 characters following the closing
									// parenthesis spaces

									if (result[indexOfPunctuation + 1] != ' ' &&
										result[indexOfPunctuation + 1] != ',' && result[indexOfPunctuation + 1] != '.')
									{
										// Add a space before punctuation
										result = result.Insert(indexOfPunctuation + 1, " ");
										indexOfPunctuation++;
									}
									else if (result[indexOfPunctuation + 1] == ' ' && indexOfPunctuation + 2 < result.Length &&
										(result[indexOfPunctuation + 2] == ',' || result[indexOfPunctuation + 2] == '.'))
									{
										// Remove the space before the punctuation that follows
										result = result.Remove(indexOfPunctuation + 1, 1);
									}
									
									break;
							}
						}
					}
					
					//
					// Set-up for the next loop
					//
					if (indexOfPunctuation < result.Length)
					{
						// If the character actually tested is an opening one:
						// Change the "isOpeningCharacter" variable
						// Set the new value for "indexOfPunctuation"
						if (isOpeningCharacter)
						{
							isOpeningCharacter = false;
							indexOfPunctuation = result.IndexOf(punctuationMark, indexOfPunctuation + 1);
						}
						else
						{
							isOpeningCharacter = true;
							indexOfPunctuation = result.IndexOf(punctuationMark, indexOfPunctuation + 1);
						}
					}
				}
			}

			if (string.IsNullOrEmpty(result))
				return result;

			// Replace the single character ellipsis by the 3 dots
			return result.Replace("\u2026", "...");
		}

		/// <summary>
		///  Compare the two strings, starting with the first caracter, to determine 
		///  if they are identical.  If there is a difference, will return the position of
		///  the difference.
		/// </summary>
		/// <param name="text1">First string.</param>
		/// <param name="text2">Second string.</param>
		/// <returns>Position of the first difference between given texts or -1 if they are identical.</returns>
		/// <reference>NUMI 1103: IT#3390</reference>
		/// <reference>NUMI 101: Pre-Defined Responses.doc</reference>
		public static int GetFirstDifferencePosition(string text1, string text2)
		{
			//If two string are identical
			if (text1 == text2)
				return -1;
			else
			{
				//Keep the shortest string length.
				int shortestLen = Math.Min(text1.Length, text2.Length);

				//Browse all common caracters.
				for (int i = 0 ; i < shortestLen ; ++i)
				{
					//If two caracters are different
					if (text1[i] != text2[i])
					{
						//Return its placement
						return i;
					}
				}
				return shortestLen;
			}
		}


		/// <summary>
		/// Compare the two strings, starting with the first caracter. Because of punctuation and spaces customization, this method
		/// returns the best result possible. If you do not care about the premiere character to be the same in both string like 
		/// "A car" or "  A car." are identical, you gotta use this method.
		/// </summary>
		/// <param name="testedText">Tested text</param>
		/// <param name="correctText">Correct text</param>
		/// <param name="language">language Language</param>
		/// <returns>Position of the first difference between given texts or -1 if they are identical.</returns>
		/// <reference>NUMI 101: Pre-Defined Responses.doc</reference>
		public static int GetTolerantFirstDifferencePosition(string testedText, string correctText, string language)
		{
			CultureInfo culture = new CultureInfo(language);

			string testedTextLower = testedText.ToLower(culture);
			string correctTextLower = correctText.ToLower(culture);

			//If two string are identical, return -1
			if (string.Equals(testedTextLower, correctTextLower))
				return -1;

			/* Here's how it works:
			 *	For each letter in both string, get the index of the first difference.
			 *		-> if the difference is caracter, return the position
			 *		-> if not, do the same process until there's no more characters
			 *			-> handle punctuation and spacing by a "personalized to oblivion" methode
			 *	if one has more informations than the other left
			 *		return the position, or -1  
			 */

			int i, j = 0;

			for (i = 0; i < testedTextLower.Length && j < correctTextLower.Length; i++, j++)
			{
				//Move over characters that are puncutation or spaces and count the number
				int nbPunctOrSpaceSkippedOnTestedText = 0;
				while (i < testedTextLower.Length && IsPunctuationOrSpace(testedTextLower[i]))
				{
					nbPunctOrSpaceSkippedOnTestedText++;
					i++;
				}

				int nbPunctOrSpaceSkippedOnCorrectText = 0;
				while (j < correctTextLower.Length && IsPunctuationOrSpace(correctTextLower[j]))
				{
					nbPunctOrSpaceSkippedOnCorrectText++;
					j++;
				}

				//Reaching both strings ends ?
				if (i >= testedTextLower.Length || j >= correctTextLower.Length) //yes, break
					break;

				//One or the other has skipped characters ?
				if ((nbPunctOrSpaceSkippedOnTestedText == 0) != (nbPunctOrSpaceSkippedOnCorrectText == 0))
				{
					//Is the difference on the "testedText" ?
					if (nbPunctOrSpaceSkippedOnTestedText > 0)
					{
						//Restore i counter to state before the character
						i -= nbPunctOrSpaceSkippedOnTestedText;
					}

					//The differences are not the same
					return i;
				}

				//Compare letters
				if (testedTextLower[i] != correctTextLower[j])
				{
					//The letters are different
					return i;
				}
			}

			for (; i < testedTextLower.Length; i++)
			{
				//Try to find if there's anything left, except punctuation and spaces
				if (!IsPunctuationOrSpace(testedTextLower[i]))
					break;
			}

			for (; j < correctTextLower.Length; j++)
			{
				//Try to find if there's anything left, except punctuation and spaces
				if (!IsPunctuationOrSpace(correctTextLower[j]))
					break;
			}

			//Did we reach the ends of both strings ?
			if (i >= testedTextLower.Length && j >= correctTextLower.Length)
				return -1;

			//The strings are not the same casue by the end of one, the other as a character left
			return i;
		}

		/// <summary>
		/// Eliminate the string of same character when there's more than one occurence
		/// </summary>
		/// <param name="result">The string to edit</param>
		/// <param name="duplicatedChar">The character that appeared multiple times</param>
		/// <returns>A string with the duplicatedChar appearing once.</returns>
		private static string EliminateDuplicatedChars(string result, string duplicatedChar)
		{
			//Start by eliminating duplication of the same character, then look for spaces, i.e. "..."

			string doubleDuplicatedChar = duplicatedChar + duplicatedChar;
			int indexOfDuplicatedChar = result.IndexOf(doubleDuplicatedChar);

			while (indexOfDuplicatedChar >= 0)
			{
				//Remove till it's the character that only appear once
				result = result.Replace(doubleDuplicatedChar, duplicatedChar);

				indexOfDuplicatedChar = result.IndexOf(doubleDuplicatedChar);
			}

			//
			// There's a duplication with spaces between
			// Eliminate it, i.e. "S.V.P." <= "S...V...P"
			//
			foreach (char space in _spaces)
			{
				//Characters like S...V...P...  N...O...N "...?
				string doubleDuplicatedCharWithspace =
					duplicatedChar + space + duplicatedChar;

				indexOfDuplicatedChar = result.IndexOf(doubleDuplicatedCharWithspace);
				while (indexOfDuplicatedChar >= 0)
				{
					result = result.Replace(doubleDuplicatedCharWithspace, duplicatedChar);

					indexOfDuplicatedChar = result.IndexOf(doubleDuplicatedCharWithspace);
				}
			}

			//Return the string
			return result;
		}

		#region Spaces

		/// <summary>
		/// Get the spaces character.
		/// </summary>
		/// <returns>The spaces character.</returns>
		public static char[] Spaces
		{
			get {return _spaces.ToCharArray();}
		}

		#endregion Spaces

        /// <summary>
        /// 10.0.33.0
        /// Goal of this method is to remove accents from a string that might contains
        /// accents of any kind. This method has been create to be use fromthe spell checker
        /// of the word completion and the phrase generation module.
        /// The spell checker does not care about accent but the official dictionary
        /// contains accent comme de, la, etc.
        /// </summary>
        /// <param name="sourceString">String of any kind.</param>
        /// <returns>String proper of accent.</returns>
        public static string RemoveAccents(string sourceString)
        {
            //Convert to normal
            var normalizedString = sourceString.Normalize(NormalizationForm.FormD);
            var stringBuilder = new StringBuilder();
            for (int i = 0; i < normalizedString.Length; i++)
            {
                char c = normalizedString[i];
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                    stringBuilder.Append(c);
            }
            //All is clean now
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Valid if the two language are equal
        /// </summary>
        /// <param name="learningLanguage">Language the user will try to learn</param>
        /// <param name="interfacelanguage">Language of the soft </param>
        /// <returns>true if both languages are the same</returns>
        public static bool IsImmersion(string learningLanguage, string interfacelanguage)
        {
            CultureInfo culture1 = new CultureInfo(learningLanguage);
            CultureInfo culture2 = new CultureInfo(interfacelanguage);
            if (culture1.TwoLetterISOLanguageName.Equals(culture2.TwoLetterISOLanguageName))
            {
                return true;
            }
            return false;
        }
	}
}
