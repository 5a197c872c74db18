using System.Globalization;
using Selvivik.TellMeMore.BusinessData.Content.Global;

namespace Selvivik.TellMeMore.WebControls.Learning
{
	public partial class CrosswordsGrid
	{
		/// <summary>
		/// Lays the words on the grid. Every cell a word covers gets the word's position in Words
		/// in _wordIndexArray (positions joined by "," where words cross), and every word gets one
		/// key per letter in _wordItemArray: the row and column of the letter joined by "_", as
		/// GetWordItemArray looks them up. A LeftToRight word runs along its Line from its Column;
		/// any other word runs down its Column from its Line.
		/// </summary>
		private void GetCellPositions()
		{
			_wordIndexArray = new string[_dimension][];
			for (int i = 0; i < _dimension; i++)
			{
				_wordIndexArray[i] = new string[_dimension];
			}

			_wordItemArray = new string[Words.Count][];
			for (int n = 0; n < Words.Count; n++)
			{
				Word word = Words[n];
				bool horizontal = word.OrientationOfText == TextOrientation.LeftToRight;
				_wordItemArray[n] = new string[word.Length];

				for (int k = 0; k < word.Length; k++)
				{
					int x = horizontal ? word.Line : word.Line + k;
					int y = horizontal ? word.Column + k : word.Column;
					string position = n.ToString(CultureInfo.CurrentUICulture);

					_wordItemArray[n][k] = x.ToString(CultureInfo.CurrentUICulture) + "_" + y.ToString(CultureInfo.CurrentUICulture);
					_wordIndexArray[x][y] = string.IsNullOrEmpty(_wordIndexArray[x][y]) ? position : _wordIndexArray[x][y] + "," + position;
				}
			}
		}
	}
}
