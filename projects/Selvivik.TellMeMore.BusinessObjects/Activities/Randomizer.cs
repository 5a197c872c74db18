using System;

namespace Selvivik.TellMeMore.BusinessObjects.Activities
{
    /// <summary>
    /// Static class specialized in giving random numbers.
    /// It should be used rather that system Random class to have less chance of getting duplicated pseudo random sequences.
    /// </summary>
    static class Randomizer
    {
        /// <summary>
        /// Generator for pseudo random numbers
        /// </summary>
        private static readonly Random _pseudoRandomNumberGenerator = new Random();

        /// <summary>
        /// Gets a number between 0 and valueMax - 1.
        /// </summary>
        /// <param name="valueMax">The number of different integers that test can return</param>
        /// <returns>An integer between 0 and valueMax - 1.</returns>
        public static Int32 GetRandomInt(Int32 valueMax)
        {
            // Next throws ArgumentOutOfRangeException when valueMax is negative and returns 0 when
            // it is 0.
            return _pseudoRandomNumberGenerator.Next(valueMax);
        }

    }
}
