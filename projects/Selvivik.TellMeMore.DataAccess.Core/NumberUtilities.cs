using System;
using System.Globalization;

namespace Selvivik.TellMeMore.DataAccess.Core
{
    /// <summary>
    /// Convenient class with string to number conversion tools
    /// </summary>
    public sealed class NumberUtilities
    {
        const sbyte d1 = 1;
        const sbyte d2 = 10;
        const sbyte d3 = 100;
        const short d4 = 1000;
        const short d5 = 10000;

        /// <summary>
        /// The maximum number of chars of an Int16
        /// </summary>
        public static readonly int Int16AllowableChars;
        /// <summary>
        /// The first digit of an Int16 if it was negative
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", Justification="Need the type for the Internal Framework")]
        public static readonly int ShortLastCharNegative;

        static NumberUtilities()
        {
            // Log10(32767) is about 4.52, and its ceiling gives 5, the largest digit count of an
            // Int16 without its sign.
            Int16AllowableChars = (int)Math.Ceiling(Math.Log10(Int16.MaxValue));
            Int16 tmp = Int16.MinValue;
            // Int16.MinValue formats as "-32768", so index 1 is '3' and this field becomes 3. A
            // five-digit value may therefore start with at most 3.
            ShortLastCharNegative = tmp.ToString(NumberFormatInfo.InvariantInfo)[1] - '0';
        }

        NumberUtilities() { }
  
        /// <summary>
        /// Convenient method to convert a string to an Int16
        /// </summary>
        /// <param name="integer">The string to convert</param>
        /// <param name="allowNegative">Accept a negative value</param>
        /// <param name="value">The parsed value if applicale</param>
        /// <returns>True if well parsed</returns>
        public static bool TryParseInt16(string integer, bool allowNegative, out Int16 value)
        {
            // 0x7FFF (Int16.MaxValue) allow 5 digits max

            #region declare variables

            // number of chars
            int fakeLength = integer.Length;

            // besoin lorsque l'on est a un negatif
            int Offset = 0;

            // index en cours
            int idx = fakeLength - 1;

            // for lint
            value = 0;

            #endregion

            #region Negative

            // test si on a un '-'
            if (fakeLength > 0 && integer[0] == '-')
            {
                // non on sort
                if (!allowNegative)
                    return false;

                // oui on s'occupe d'abord du negatif
                Offset++;
                // From here on fakeLength counts digits only. For example, "-12" has 2 digits, and
                // "-" alone has 0 and is rejected just below.
                fakeLength--;
            }

            #endregion

            // pas besoin de verifer la signedness
            if (fakeLength > NumberUtilities.Int16AllowableChars || fakeLength == 0)
                return false;

            // on commence a remplir le short
            if (idx >= Offset)
            {
                // facon elegante de convertir un ascii en int
                ushort currentValue = (ushort)(integer[idx--] - '0');

                // not a figure
                if (currentValue > 9)
                    return false;

                // Digits are read from the right, so the first one read is the units digit. An
                // empty string or a bare "-" never reaches this point.
                value += (Int16)currentValue;

                // get second char
                if (idx >= Offset)
                {
                    // facon elegante de convertir un ascii en int
                    currentValue = (ushort)(integer[idx--] - '0');

                    // not a figure
                    if (currentValue > 9)
                        return false;

                    // Each digit is checked against 0..9 before it is added. Any other character,
                    // including a space or a second '-', fails the parse.
                    value += (Int16)(currentValue * NumberUtilities.d2);

                    // get third char
                    if (idx >= Offset)
                    {
                        // facon elegante de convertir un ascii en int
                        currentValue = (ushort)(integer[idx--] - '0');

                        // not a figure
                        if (currentValue > 9)
                            return false;

                        value += (Int16)(currentValue * NumberUtilities.d3);

                        // get fourth char
                        if (idx >= Offset)
                        {
                            // facon elegante de convertir un ascii en int
                            currentValue = (ushort)(integer[idx--] - '0');

                            // not a figure
                            if (currentValue > 9)
                                return false;

                            // The first four digits add up to at most 9999, so the sum cannot
                            // overflow before the fifth digit.
                            value += (Int16)(currentValue * NumberUtilities.d4);

                            // get fifth char (last one)
                            if (idx >= Offset)
                            {
                                // facon elegante de convertir un ascii en int
                                currentValue = (ushort)(integer[idx--] - '0');

                                // attention requiert des ushort
                                if (currentValue > NumberUtilities.ShortLastCharNegative)
                                    return false;

                                // fifth iteration overflowed the Int16
                                // this test is enough to check if we have overflow
                                value += (Int16)(currentValue * NumberUtilities.d5);
                            }
                        }
                    }
                }
            }

            // Int16.MinValue is the only negative number that can overflowed in the next test
            if (value != Int16.MinValue)
            {
                // overflow
                if (value < 0)
                    return false;

                // la valeur est negative
                if (Offset == 1)
                    value = (Int16)(-value);
            }
            else if (Offset == 0)
            {
                // a positive 32768 overflowed the Int16
                return false;
            }
            // On success value is in range. For example, "-32768" gives -32768, "32767" gives
            // 32767, and "32768" and "39999" are both rejected.
            return true;
        }
    }
}
