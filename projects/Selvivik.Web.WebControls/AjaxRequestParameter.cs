using System;
using System.Collections.Generic;
using System.Web;

namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// Ajax request parameter.
    /// </summary>
    public class AjaxRequestParameter
    {
        #region Public Const
        /// <summary>
        /// Ajax attachment argument.
        /// </summary>
        public const string HttpRequestAttachmentArgument = "__HttpRequestAttachment";

        /// <summary>
        /// Ajax attachment character &.
        /// </summary>
        public const char RequestBodyParameterSeparator = '&';

        /// <summary>
        /// Ajax key value separator = .
        /// </summary>
        public const char RequestBodyKeyValueSeparator = '=';

        /// <summary>
        /// Ajax separator length.
        /// </summary>
        public const int RequestBodyParameterKeyValueLength = 2;

        /// <summary>
        /// Ajax key value key index.
        /// </summary>
        public const int RequestBodyParameterKeyIndex = 0;

        /// <summary>
        /// Ajax key value value index.
        /// </summary>
        public const int RequestBodyParameterValueIndex = 1;
        #endregion

        #region Non-Public Const
        /// <summary>
        /// Ajax request parameter collection. Example : ajaxParameter=ajaxValue1;ajaxValue2
        /// </summary>
        private Dictionary<string, string> _ajaxRequestParameters = new Dictionary<string, string>();

        /// <summary>
        /// Ajax request parameter separator.
        /// </summary>
        public const char AjaxParameterSeparator = ';';
        #endregion

        #region Public Methods
        /// <summary>
        /// Get a Ajax request parameter from http context. Such as left button post back, right button is a Ajax callback,all of them are in a form,
        /// so post back will lost callback http body attachment. Cal the 'GetRequestAttachment' function can get Ajax callback http body attachment.
        /// </summary> 
        /// <param name="key">Parameter key.</param>
        /// <returns>Ajax request http body attachment. The parameter must invoked the 'GetRequestAttachment' function first, otherwise'll return null value.</returns>
        public string GetRequestParameter(string key)
        {
            //Null parameter.
            if (string.IsNullOrEmpty(key))
            {
                // A null or empty key returns null without consulting the request.
                return null;
            }
            
            //IIS post back
            string parameter = HttpContext.Current.Request.Params[key];

            //Get callback.
            if (string.IsNullOrEmpty(parameter))
            {
                if (_ajaxRequestParameters.ContainsKey(key))
                {
                    return _ajaxRequestParameters[key];
                }
                else
                {
                    return null;
                }
            }
            else
            {
                //Post back.
                return parameter;
            }
        }

        /// <summary>
        /// Get a Ajax http request body attachment.Update request attachment.
        /// </summary>
        public void GetRequestAttachment()
        {
            //Initialize collection
            if (_ajaxRequestParameters == null)
            {
                _ajaxRequestParameters = new Dictionary<string, string>();
            }

            //Get request body attachment. Its format : x1=y1&x2=y2&x3=y3.
            string requestBodyAttachment = HttpContext.Current.Request.Params[AjaxRequestParameter.HttpRequestAttachmentArgument];

            //Has request body attachment information
            if (!string.IsNullOrEmpty(requestBodyAttachment))
            {
                //Split parameter collection. Its format like : x1=y1&x2=y2&x3=y3.
                string[] parameters = requestBodyAttachment.Split(RequestBodyParameterSeparator);

                //Split key value.
                char[] keyValueSplitChars = new char[]{RequestBodyKeyValueSeparator};

                foreach (string parameterInfo in parameters)
                {
                    // Entries that do not split into exactly key=value are ignored, including ones
                    // with an '=' inside the value. Keys are not URL-decoded, only values are.
                    string[] keyValue = parameterInfo.Split(keyValueSplitChars);

                    if (keyValue.Length == RequestBodyParameterKeyValueLength)
                    {
                        //Update key value
                        if (_ajaxRequestParameters.ContainsKey(keyValue[RequestBodyParameterKeyIndex]))
                        {
                            // A repeated key is not overwritten; values are joined with ';', so
                            // "a=1&a=2" yields "1;2". Calling this method twice on the same
                            // request adds the values a second time.
                            _ajaxRequestParameters[keyValue[RequestBodyParameterKeyIndex]] += AjaxParameterSeparator + HttpUtility.UrlDecode(keyValue[RequestBodyParameterValueIndex]);
                        }
                        else
                        {
                            _ajaxRequestParameters.Add(keyValue[RequestBodyParameterKeyIndex], HttpUtility.UrlDecode(keyValue[RequestBodyParameterValueIndex]));
                        }
                    }
                }
            }
        }
        #endregion
    }
}
