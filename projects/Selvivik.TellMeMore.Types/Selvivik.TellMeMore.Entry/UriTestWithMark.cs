using System;

namespace Selvivik.TellMeMore.Entry
{
    /// <summary>
    /// Pairs the address of a test page with the address that receives its mark. Both are parsed
    /// eagerly in the constructor.
    /// </summary>
    public class UriTestWithMark
    {
        /// <summary>
        /// Contains the URL test.
        /// </summary>
        private Uri _uriTest;
        /// <summary>
        /// Contains the URL mark.
        /// </summary>
        private Uri _uriMark;

        /// <summary>
        /// Gets or sets the URL test.
        /// </summary>
        public Uri UriTest
        {
            get { return this._uriTest; }
            set { this._uriTest = value; }
        }

        /// <summary>
        /// Gets or sets the URL mark.
        /// </summary>
        public Uri UriMark
        {
            get { return this._uriMark; }
            set { this._uriMark = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public UriTestWithMark(string urlTest, string urlMark)
        {
            // Throws for a null or malformed string, so an instance built through the constructor
            // always holds two parsed URIs. The setters can still assign null later.
            this._uriTest = new Uri(urlTest);
            this._uriMark = new Uri(urlMark);
        }
    }
}
