using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Collections.ObjectModel;
using Selvivik.Web;
using AjaxControlToolkit;
using System.Web.UI;
using System.Web;
using System.Text.RegularExpressions;

namespace Selvivik.Web.WebControls
{
    /// <summary>
    /// The client property map web server control.It can be mapped client property with server side control's property.
    /// </summary>
    [TargetControlType(typeof(Control))]
    [RequiredScript(typeof(CommonToolkitScripts))]
    [ClientScriptResource("Selvivik.Web.WebControls.ClientPropertyMap", "Selvivik.Web.WebControls.ClientPropertyMap.ClientPropertyMap.js")]
    [Designer(typeof(ClientPropertyMapDesigner))]
    [ToolboxData("<{0}:ClientPropertyMap runat=server></{0}:ClientPropertyMap>")]
    public class ClientPropertyMap : AjaxScriptControlBase
    {
        /// <summary>
        /// Plain data record describing one client-to-server property mapping; it is serialized
        /// into the Settings string and consulted again on postback by IsMappedProperty.
        /// </summary>
        [Serializable]
        internal struct PropertyMapSetting
        { 
            #region Public Fileds
            public string ClientId;
            public string ClientProperty;
            public object ServerValue;
            public string ServerProperty;
            public ClientPropertyOwnerType ClientPropertyType;
            public bool ReadOnly;
            public string UniqueId;
            #endregion
        }    
  
        #region Private Fileds
        /// <summary>
        /// Error exception message format : Can not find property {0}.
        /// </summary>
        private const string NoPropertyExceptionMessageFormat="Can not find property {0}.";
        /// <summary>
        /// Error exception message format : The property '{0}' can't be set.
        /// </summary>
        private const string PropertyCanNotBeSetExceptionMessageFormat = "The property '{0}' can't be set.";
        /// <summary>
        /// Error exception message format : The property '{0}' can't be read.
        /// </summary>
        private const string PropertyCanNotBeReadExceptionMessageFormat = "The property '{0}' can't be read.";
        /// <summary>
        /// Error exception message format : The type '{0}' of property '{1}' can't be mapped.
        /// </summary>
        private const string TypeErrorExceptionMessageFormat = "The type '{0}' of property '{1}' can't be mapped.";
        /// <summary>
        /// Error exception message format : Can not access a collection attribute by index,{0} .
        /// </summary>
        private const string UseCollectionAttributeExceptionMessageFormat = "Can not access a collection attribute by index : {0}";
        /// <summary>
        /// Error exception message format : Can not map a attribute of javascript function return value,{0} .
        /// </summary>
        private const string MapJsPropertyErrorExceptionMessageFormat ="Can not map a attribute of javascript function return value: {0}";
        /// <summary>
        /// Error exception message format : The format of client property is error,{0} .
        /// </summary>
        private const string ErrorClientPropertyFormat = "The format of client property is error: {0}";
        /// <summary>
        /// Error exception message : The client id should not is null.
        /// </summary>
        private const string ClientIdIsNullExceptionMessage = "The client id should not is null.";

        /// <summary>
        /// Javascript value unique id and server unique id separator.
        /// </summary>
        private const char InputUniqueIdSeparator = ':';
        /// <summary>
        /// Javascript value property name and property value separator.
        /// </summary>
        private const char InputPropertyNameSeparator = ',';
        /// <summary>
        /// Server value property name and property value separator.
        /// </summary>
        private const char InputPropertyValueSeparator = '.';
        /// <summary>
        /// Javascript values separator. Example: aa1:property1,value|aa2:property2,value.
        /// </summary>
        private const char InputValuesSeparator = '|';
        /// <summary>
        /// Value in form falg :__inForm. Source stream:bb1:attribute1,__inForm^__hidden1
        /// </summary>
        private const string ValueInFormFlag = "__inForm";

        /// <summary>
        /// Value in from name and value id separator. Example : __inForm^__hidden1, the id is __hidden1
        /// </summary>
        private const char InputValueIdSeqarator = '^';

        /// <summary>
        /// The client call server property format, the format is client_id.client_property
        /// </summary>
        private const char ClientPropertyNameSeqarator = '.';

        /// <summary>
        /// The map property settings collection format : 
        /// '{"clientId":"ctl00_ContentPlaceHolder1_TabContainer1_HomeIconTabPanel_client_client",
        /// clientProperty:"value",
        /// type:2/3/3,
        /// readOnly:true/false,
        /// serverProperty:"propertyName",
        /// serverValue:"propertyValue",
        /// uniqueId:"ctl00$ContentPlaceHolder1$TabContainer1$HomeIconTabPanel$client"},
        /// {...}, ....
        /// </summary>
        private Collection<PropertyMapSetting> _mapSettings = new Collection<PropertyMapSetting>();
        /// <summary>
        /// The map property settings collection format update mark;
        /// </summary>
        private string _settings = string.Empty;
        /// <summary>
        /// Values send from javascript save property.Structure:unique client id, property name, property value.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> _values = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// This collection attribute regular exporession
        /// </summary>
        private static Regex _collectionAttributeRegex = new Regex(@"\[\S*\]", RegexOptions.IgnoreCase);

        /// <summary>
        /// Html code format
        /// </summary>
        private const string HtmlFormat = "<div id=\"{0}\" style=\"width:0px;height:0px;\"></div>";
        #endregion

        #region Public Properties
        /// <summary>
        /// Get the client property map to server property map setting.
        /// </summary>
        [ExtenderControlProperty]
        [ClientPropertyName("settings")]
        public string Settings
        {
            get
            {
                // With no mappings the client receives an empty string rather than an empty array,
                // so the client script must accept both.
                if (_mapSettings.Count == 0)
                {
                    return string.Empty;
                }

                // The serialized string is built once and cached in _settings; mappings added
                // after the first read of Settings are not reflected, because nothing resets the
                // cache.
                if (string.IsNullOrEmpty(_settings))
                {
                    //the property setting array
                    StringBuilder stringBuilder = new StringBuilder("[");

                    foreach (PropertyMapSetting setting in _mapSettings)
                    {
                        //{"clientId":"ctl00_ContentPlaceHolder1_client_element",
                        //clientProperty:"value",
                        //type:2/3/3,
                        //readOnly:true/false,
                        //serverProperty:"propertyName",
                        //serverValue:"propertyValue",
                        //uniqueId:"ctl00$ContentPlaceHolder1$client"}
                        stringBuilder.Append("{");

                        // Every string field is URL-encoded before being placed inside single
                        // quotes, so quotes and separators in ids or values cannot break the
                        // object literal. A null ServerValue, possible when a mapped property's
                        // current value is null, is sent as an empty string.
                        stringBuilder.Append(string.Format(CultureInfo.CurrentCulture,
                            MapSettingsFormat,
                            HttpUtility.UrlEncode(setting.ClientId),
                            HttpUtility.UrlEncode(setting.ClientProperty),
                            ((int)setting.ClientPropertyType),
                            setting.ReadOnly.ToString(CultureInfo.CurrentCulture).ToLower(CultureInfo.CurrentCulture),
                            HttpUtility.UrlEncode(setting.ServerProperty),
                            HttpUtility.UrlEncode(setting.ServerValue == null ? string.Empty : setting.ServerValue.ToString()),
                            HttpUtility.UrlEncode(setting.UniqueId)));

                        stringBuilder.Append("},");
                    }

                    // Drops the trailing comma left by the last element. The list is known to be
                    // non-empty here, so a character is always there to remove.
                    stringBuilder.Remove(stringBuilder.Length - 1, 1);
                    stringBuilder.Append("]");

                    _settings = stringBuilder.ToString();
                }

                return _settings;
            }
        }

        /// <summary>
        /// The map setting post to server
        /// </summary>
        [ClientPropertyName("parameterId")]
        [ExtenderControlProperty]
        public string ParameterId
        {
            get
            {
                // The client posts its collected values in a form field with this name, which
                // GetValues reads back through Request.Params.
                return this.ClientID + "_h";
            }
        }

        /// <summary>
        /// The map setting format
        /// </summary>
        private const string MapSettingsFormat = "cid:'{0}',cpr:'{1}',type:{2},readOnly:{3},spr:'{4}',sv:'{5}',unid:'{6}'";
        #endregion   

        #region Public Methods
        /// <summary>
        /// Map client property to server control's property.
        /// </summary>
        /// <param name="clientId">Client control id,the javaScript UI control id.</param>
        /// <param name="clientProperty">Callback client UI control attribute, if clientPropertyOwnerType is html element ,the client attribute must in the Html element startTag, otherwise,the info will lost. If ClientPropertyOwnerType is javascript object, the returned info will lost,but Callback will invoke UI control's defined javascript function. Do NOT map array attribute. Example : call property!</param>
        /// <param name="serverObject">Server control object.the header of server side attribute.</param>
        /// <param name="serverProperty">Server control property name.Adapt this property that you map from clientProperty.</param>
        /// <param name="clientPropertyOwnerType">The clientProperty format type is html para format or javascript function format.</param>
        /// <param name="readOnly">True: read only property, false : the property can write.</param>
        public void MapClientProperty(string clientId, string clientProperty, Control serverObject, string serverProperty, ClientPropertyOwnerType clientPropertyOwnerType, bool readOnly)
        {
            // Validation happens in this order: client id, client property format, server property
            // existence, writability, then type. The first failure throws a PresentationException
            // and nothing is added.
            if (string.IsNullOrEmpty(clientId))
            {
                throw new PresentationException(ClientIdIsNullExceptionMessage);
            }

            //Check client property.
            clientProperty = CheckClientProperty(clientProperty,clientPropertyOwnerType);

            //Get server control property
            PropertyInfo propertyInfo = serverObject.GetType().GetProperty(serverProperty, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

            //Does not have this server property.
            if (propertyInfo == null)
            {
                // The lookup includes non-public and static members, so a private property can be
                // mapped as well.
                throw new PresentationException(string.Format(CultureInfo.CurrentUICulture, NoPropertyExceptionMessageFormat, serverProperty));
            }

            //The server property cannot set.
            if (!propertyInfo.CanWrite)
            {
                // A property without a setter is rejected even when readOnly is true, because
                // every mapped property must be writable for postback.
                throw new PresentationException(string.Format(CultureInfo.CurrentUICulture, PropertyCanNotBeSetExceptionMessageFormat, serverProperty));
            }

            //Get server property type.
            Type propertyType = propertyInfo.PropertyType;

            //The server property is base type.
            if (propertyType == typeof(string) || propertyType == typeof(int)
                || propertyType == typeof(bool) || propertyType == typeof(long)
                || propertyType == typeof(char) || propertyType == typeof(decimal)
                || propertyType == typeof(double) || propertyType == typeof(float)
                || propertyType == typeof(short) || propertyType == typeof(uint)
                || propertyType == typeof(ulong) || propertyType == typeof(ushort))
            {
                // Only the primitive types and string accepted here are also handled by
                // SetPropertyValue; both lists must be kept in step.
                PropertyMapSetting mapSetting = new PropertyMapSetting();
                mapSetting.ClientId = clientId;
                mapSetting.ClientProperty = clientProperty;
                mapSetting.ClientPropertyType = clientPropertyOwnerType;
                mapSetting.ReadOnly = readOnly;
                mapSetting.ServerProperty = serverProperty;
                mapSetting.UniqueId = serverObject.UniqueID;
                mapSetting.ServerValue = string.Empty;

                // For read-only mappings the current server value is not sent; ServerValue stays
                // an empty string.
                if (!readOnly)
                {
                    //Write server property value to client.
                    mapSetting.ServerValue = propertyInfo.GetValue(serverObject, BindingFlags.GetProperty, null, null, CultureInfo.CurrentUICulture);
                }

                _mapSettings.Add(mapSetting);

                return;
            }
            else
            {
                throw new PresentationException(string.Format(CultureInfo.CurrentUICulture, TypeErrorExceptionMessageFormat, propertyType.ToString(), serverProperty));
            }
        }

        /// <summary>
        /// Get client property from java script.
        /// </summary>
        /// <param name="control">The client control,such as TextBox,etc... . Sure clientId is real control ClientID.</param>
        public void UpdateClientPropertyMapValue(Control control)
        {
            // Controls that posted no values, or have no UniqueID, are skipped silently.
            if (string.IsNullOrEmpty(control.UniqueID) || !_values.ContainsKey(control.UniqueID))
            {
                return;
            }

            Dictionary<string, string> values = _values[control.UniqueID];

            Type instanceType = control.GetType();
            PropertyInfo info;

            // Posted names are also checked against the registered mappings, so a client cannot
            // set arbitrary server properties by posting extra names.
            foreach(string key in values.Keys)
            {
                //Only properties mapped for this control are updated
                if (!IsMappedProperty(control.UniqueID, key))
                {
                    continue;
                }

                info = instanceType.GetProperty(key, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

                // A mapped name that no longer resolves on this control type is skipped instead of
                // throwing.
                if (info == null)
                {
                    continue;
                }

                //read only property
                if (!info.CanWrite)
                {
                    throw new PresentationException(string.Format(CultureInfo.CurrentUICulture, PropertyCanNotBeSetExceptionMessageFormat, key));
                }

                // Parsing can throw FormatException or OverflowException on malformed client
                // input; nothing here catches it.
                SetPropertyValue(control, info, values[key]);
            }
        }
        #endregion

        #region Non-Public Methods
        /// <summary>
        /// Whether the server property of the control is mapped by MapClientProperty.
        /// </summary>
        /// <param name="uniqueId">Server control unique id.</param>
        /// <param name="serverProperty">Server property name.</param>
        /// <returns>True if the property is mapped.</returns>
        private bool IsMappedProperty(string uniqueId, string serverProperty)
        {
            foreach (PropertyMapSetting setting in _mapSettings)
            {
                if (setting.UniqueId == uniqueId && setting.ServerProperty == serverProperty)
                {
                    return true;
                }
            }

            return false;
        }

            /// <summary>
        /// Check javascript function's call attribute.Example : 
        /// 1.tb1.value[its type is string]
        /// the 'value' format like : tb1.value="abc";
        /// 
        /// 2.rf1.opened[its type is boolean;]
        /// rf1.opened=true[or false];
        /// 
        /// 3.rf1.opened[its type is boolean;]
        /// rf1.get_opened()
        /// </summary>
        /// <param name="clientProperty">Client property.</param>
        /// <param name="clientPropertyOwnerType">Client property owner type</param>
        /// <returns>Return the check client property info</returns>
        private string CheckClientProperty(string clientProperty, ClientPropertyOwnerType clientPropertyOwnerType)
        {
            // HTML-element properties may be dotted paths but may not use indexers and may not
            // start or end with a dot, for example "style.color" is accepted and ".color" is
            // rejected.
            if (clientPropertyOwnerType == ClientPropertyOwnerType.HtmlElement)
            {
                //The html attribute can't use Html example : xx.value[0], xx.class[1], xx.class[xx]
                if (_collectionAttributeRegex.IsMatch(clientProperty))
                {
                    throw new PresentationException(string.Format(CultureInfo.CurrentUICulture, UseCollectionAttributeExceptionMessageFormat, clientProperty));
                }

                //Error format
                if (clientProperty.IndexOf(ClientPropertyNameSeqarator) == 0 || clientProperty.LastIndexOf(ClientPropertyNameSeqarator) == clientProperty.Length - 1)
                {
                    throw new PresentationException(string.Format(CultureInfo.CurrentUICulture, ErrorClientPropertyFormat, clientProperty));
                }
            }
            else
            {
                //Does not mapped property of javaScript function return value.
                if (clientProperty.IndexOf(ClientPropertyNameSeqarator) > -1)
                {
                    throw new PresentationException(string.Format(CultureInfo.CurrentUICulture, MapJsPropertyErrorExceptionMessageFormat, clientProperty));
                }

                //Mapped set property method. Do filter.Example : set_opend
                clientProperty = clientProperty.Substring(0, clientProperty.IndexOf('('));
            }

            return clientProperty;
        }

        /// <summary>
        /// Get value from Web request.
        /// </summary>
        private void GetValues()
        {
            //Get post stream
            string postDatas = HttpContext.Current.Request.Params[ParameterId];

            if (string.IsNullOrEmpty(postDatas))
            {
                return;
            }

            //Split value info by control
            string[] values = postDatas.Split(InputValuesSeparator);

            foreach (string info in values)
            {
                if (string.IsNullOrEmpty(info))
                {
                    continue;
                }

                //Split unique id and propeties
                string[] uniqueInfo = info.Split(InputUniqueIdSeparator);

                // Entries that do not split into exactly two non-empty parts, for example a second
                // ':', are ignored.
                if (uniqueInfo.Length == 2 && !string.IsNullOrEmpty(uniqueInfo[0]) && !string.IsNullOrEmpty(uniqueInfo[1]))
                {
                    //Get unique id
                    string uniqueId = HttpUtility.UrlDecode(uniqueInfo[0]);

                    Dictionary<string, string> values2;

                    //Save values
                    if (_values.ContainsKey(uniqueId))
                    {
                        values2 = _values[uniqueId];
                    }
                    else
                    {
                        values2 = new Dictionary<string, string>();
                        _values.Add(uniqueId, values2);
                    }

                    //Split properties
                    string[] propertiesInfos = uniqueInfo[1].Split(InputPropertyValueSeparator);

                    string[] propertyInfo;
                    string[] valueIdInfo;

                    string propertyValue = string.Empty;
                    string propertyName;

                    foreach (string propertyInfos in propertiesInfos)
                    {
                        if (string.IsNullOrEmpty(propertyInfos))
                        {
                            continue;
                        }

                        //Split property name and value 
                        propertyInfo = propertyInfos.Split(InputPropertyNameSeparator);

                        // Pairs with a missing or extra ',' are ignored. An empty value such as
                        // "name," is kept as an empty string.
                        if (propertyInfo.Length == 2 && !string.IsNullOrEmpty(propertyInfo[0]))
                        {
                            propertyValue = string.Empty;

                            //Split value
                            valueIdInfo = propertyInfo[1].Split(InputValueIdSeqarator);

                            // "__inForm^id" means the value is read from another posted form field
                            // named id, not from the inline text; a missing field gives null.
                            if (valueIdInfo.Length == 2 && valueIdInfo[0] == ValueInFormFlag)
                            {
                                //For server side control to get value also(Example:textbox.value). In function server control does not changed value,but changed input hidden value.
                                propertyValue = HttpContext.Current.Request.Params[valueIdInfo[1]];
                            }
                            else
                            {
                                //Do not post value to server
                                propertyValue = HttpUtility.UrlDecode(propertyInfo[1]);
                            }

                            //Property name
                            propertyName = HttpUtility.UrlDecode(propertyInfo[0]);

                            //Common value for server property
                            if (values2.ContainsKey(propertyName))
                            {
                                values2[propertyName] = propertyValue;
                            }
                            else
                            {
                                values2.Add(propertyName, propertyValue);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set property value
        /// </summary>
        /// <param name="control">Instance.</param>
        /// <param name="propertyInfo">Property info.</param>
        /// <param name="value">The value.</param>
        private void SetPropertyValue(Control control, PropertyInfo propertyInfo, string value)
        {
            // The type list must match the one accepted in MapClientProperty. Numeric parsing uses
            // the UI culture, so the decimal separator follows the request culture.
            Type type = propertyInfo.PropertyType;
            object objValue = null;

            //String type
            if (type == typeof(string))
            {
                objValue = value;
            }
            //Int type
            else if (type == typeof(int))
            {
                objValue = int.Parse(value, CultureInfo.CurrentUICulture);
            }
            //Boolean type
            else if (type == typeof(bool))
            {
                objValue = bool.Parse(value);
            }
            //Long type.
            else if (type == typeof(long))
            {
                objValue = long.Parse(value, CultureInfo.CurrentUICulture);
            }
            //Char type
            else if (type == typeof(char))
            {
                // Takes the first character; an empty string throws ArgumentOutOfRangeException.
                objValue = value.ToCharArray(0, 1)[0];
            }
            //Decimal type
            else if (type == typeof(decimal))
            {
                objValue = decimal.Parse(value, CultureInfo.CurrentUICulture);
            }
            //Double type
            else if (type == typeof(double))
            {
                objValue = double.Parse(value, CultureInfo.CurrentUICulture);
            }
            //Float type
            else if (type == typeof(float))
            {
                objValue = float.Parse(value, CultureInfo.CurrentUICulture);
            }
            //Short type
            else if (type == typeof(short))
            {
                objValue = short.Parse(value, CultureInfo.CurrentUICulture);
            }
            //Uint type
            else if (type == typeof(uint))
            {
                objValue = uint.Parse(value, CultureInfo.CurrentUICulture);
            }
            //Ulong type
            else if (type == typeof(ulong))
            {
                objValue = ulong.Parse(value, CultureInfo.CurrentUICulture);
            }
            //Ushort type
            else if (type == typeof(ushort))
            {
                objValue = ushort.Parse(value, CultureInfo.CurrentUICulture);
            }
            else
            {
                throw new PresentationException(string.Format(CultureInfo.CurrentUICulture, TypeErrorExceptionMessageFormat, type.ToString(), propertyInfo.Name));
            }

            //Set value to control
            propertyInfo.SetValue(control, objValue, BindingFlags.GetProperty, null, null, CultureInfo.CurrentUICulture);
        }
        #endregion
               
        #region Page Pipleline Events
        /// <summary>
        /// On init event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            GetValues();
        }

        /// <summary>
        /// On pre render event.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            ScriptManager.RegisterScriptDescriptors(this);
        }

        /// <summary>
        /// On render
        /// </summary>
        /// <param name="writer"></param>
        protected override void Render(HtmlTextWriter writer)
        {
            // Renders an empty zero-sized div whose id is the ClientID, giving the client behavior
            // an element to attach to.
            writer.Write(HtmlFormat,this.ClientID);
        }
        #endregion
    }
}
