/*
 * Wraps a client-side medium player behavior and relays four player events (video ready, video
 * started, video finished, sound finished) to server handlers through postbacks. The client
 * behavior receives the control's UniqueID and, for each event, a flag telling whether any server
 * handler is attached. A postback whose argument is one of the two-letter codes raises the
 * matching handler with this control as sender and null event args, while any other argument is
 * ignored. During prerender the control registers itself for postback data processing, and it
 * writes an empty div whose id is its ClientID after the base output.
 */
namespace Selvivik.Web.WebControls
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Web.UI;
    using AjaxControlToolkit;

    /// <summary>
    /// Medium player wrapper.
    /// </summary>
    [
    ClientScriptResourceAttribute("Selvivik.Web.WebControls.MediumPlayerExtenderBehavior", "Selvivik.Web.WebControls.MediumPlayer.MediumPlayerExtenderBehavior.js"),
    RequiredScriptAttribute(typeof(CommonToolkitScripts)),
    ToolboxData("<{0}:MediumPlayerExtender runat=server></{0}:MediumPlayerExtender>"),
    TargetControlType(typeof(System.Web.UI.Control)),
    Designer(typeof(MediumPlayerExtenderDesigner))
    ]
    public class MediumPlayerExtender : AjaxExtenderControlBase, IPostBackEventHandler, IPostBackDataHandler
    {
        #region private members
        /// <summary>
        /// Postback arguments matched in RaisePostBackEvent; each selects one of the four handler
        /// fields below.
        /// </summary>
        private const string ReadyPlayVideoEventTypeArgument = @"rp";
        private const string StartPlayVideoEventTypeArgument = @"sp";
        private const string FinishPlayVideoEventTypeArgument = @"fp";
        private const string FinishPlaySoundEventTypeArgument = @"fs";

        private EventHandler _readyToPlayVideo;
        private EventHandler _startToPlayVideo;
        private EventHandler _finishToPlayVideo;
        private EventHandler _finishToPlaySound;
        #endregion

        #region public properties
        /// <summary>
        /// Being the UniqueID, this is the name ASP.NET uses to route a postback back to this
        /// control's RaisePostBackEvent.
        /// </summary>
        [
        ExtenderControlProperty,
        DefaultValue(""),
        ClientPropertyName("eventId")
        ]
        public string EventId
        {
            get { return UniqueID; }
        }

        /// <summary>
        /// Computed on each read, so it reflects the handlers attached when client properties are
        /// gathered.
        /// </summary>
        [
        ExtenderControlProperty,
        ClientPropertyName("rpEvent")
        ]
        public bool RegisteredReadyToPlayVideoEvent
        {
            get
            {
                if (_readyToPlayVideo == null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        [
        ExtenderControlProperty,
        ClientPropertyName("spEvent")
        ]
        public bool RegisteredStartToPlayVideo
        {
            get
            {
                if (_startToPlayVideo == null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        [
        ExtenderControlProperty,
        ClientPropertyName("fpEvent")
        ]
        public bool RegisteredFinishToPlayVideo
        {
            get
            {
                if (_finishToPlayVideo == null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        [
        ExtenderControlProperty,
        ClientPropertyName("fsEvent")
        ]
        public bool RegisteredFinishToPlaySound
        {
            get
            {
                if (_finishToPlaySound == null)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        #endregion

        # region public events
        public event EventHandler ReadyToPlayVideo
        {
            // Synchronized accessors lock on the instance while combining or removing delegates.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _readyToPlayVideo += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _readyToPlayVideo -= value; }
        }

        public event EventHandler StartToPlayVideo
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _startToPlayVideo += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _startToPlayVideo -= value; }
        }

        public event EventHandler FinishToPlayVideo
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _finishToPlayVideo += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _finishToPlayVideo -= value; }
        }

        public event EventHandler FinishToPlaySound
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _finishToPlaySound += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _finishToPlaySound -= value; }
        }
        #endregion

        #region IPostBackEventHandler Members

        /// <summary>
        /// For example, the argument "sp" invokes the StartToPlayVideo handlers if any are
        /// attached; unknown arguments fall through to the default case and do nothing.
        /// </summary>
        public void RaisePostBackEvent(string eventArgument)
        {
            switch (eventArgument)
            {
                case ReadyPlayVideoEventTypeArgument:
                    if (_readyToPlayVideo != null)
                    {
                        _readyToPlayVideo(this, null);
                    }
                    break;
                case StartPlayVideoEventTypeArgument:
                    if (_startToPlayVideo != null)
                    {
                        _startToPlayVideo(this, null);
                    }
                    break;
                case FinishPlayVideoEventTypeArgument:
                    if (_finishToPlayVideo != null)
                    {
                        _finishToPlayVideo(this, null);
                    }
                    break;
                case FinishPlaySoundEventTypeArgument:
                    if (_finishToPlaySound != null)
                    {
                        _finishToPlaySound(this, null);
                    }
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region IPostBackDataHandler Members

        /// <summary>
        /// Returning false means ASP.NET never asks for RaisePostDataChangedEvent; the interface is
        /// needed because RegisterRequiresPostBack only accepts IPostBackDataHandler controls.
        /// </summary>
        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            return false;
        }

        public void RaisePostDataChangedEvent()
        {
        }

        #endregion

        #region protected methods

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Makes the page call LoadPostData on the next postback even when no form field is
            // named after this control.
            this.Page.RegisterRequiresPostBack(this);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);

            // For a ClientID such as "ctl00_player" this writes <div id="ctl00_player"></div>
            // after whatever the base class rendered.
            writer.Write(string.Format(CultureInfo.CurrentUICulture, StructureFormat, this.ClientID));
        }
        #endregion

        #region Html structure
        private const string StructureFormat =
            "<div id=\"{0}\"></div>";
        #endregion
    }
}
