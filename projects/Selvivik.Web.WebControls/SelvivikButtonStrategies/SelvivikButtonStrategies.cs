/*
 * Sets how a SelvivikButton reacts to a click by writing its ClientHref and related button
 * properties. Every strategy except DefaultStrategy first calls Strategy.Apply, which clears the
 * settings other strategies write, so applying a new strategy drops the previous one before
 * writing its own. DefaultStrategy skips that reset and instead derives ClientHref from whatever
 * the button already holds, checked in a fixed priority order. Postbacks are built through
 * HtmlTemplateUtility.GetPostBackJSFunction, and client component calls use the $find format in
 * StrategyConstants.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Collections.ObjectModel;

namespace Selvivik.Web.WebControls.SelvivikButtonStrategies
{
    public abstract class Strategy
    {
        protected Strategy()
        {
        }

        /// <summary>
        /// Clears each property a strategy may set, except ClientHref, which every Apply overwrites
        /// anyway; a null button is skipped here.
        /// </summary>
        protected virtual void ResetButtonProperties(SelvivikButton button)
        {
            if (button != null)
            {
                button.Disabled = false;
                button.Href = String.Empty;
                button.ClientTriggerId = String.Empty;
                button.ClientTriggerFunction = String.Empty;
                button.ServerTrigger = null;
                button.ServerTriggerEventName = String.Empty;
                button.ServerTriggerEventArgs.Clear();
                // Removing onclick matters because DefaultStrategy treats any onclick attribute as
                // a client handler and then emits only the bare script header.
                button.Attributes.Remove("onclick");
            }
        }

        public virtual void Apply(SelvivikButton button)
        {
            ResetButtonProperties(button);
        }
    }

    public class ClientClickStrategy : Strategy
    {
        private string _javaScript;

        public ClientClickStrategy(string javaScript)
        {
            _javaScript = javaScript;
        }

        public override void Apply(SelvivikButton button)
        {
            base.Apply(button);
            // The script runs from the onclick attribute, while ClientHref is only the
            // "javascript:" header with no body.
            button.Attributes["onclick"] = _javaScript;
            button.ClientHref = "javascript:";
        }
    }

    public class ClientHrefStrategy : Strategy
    {
        private string _href;

        public ClientHrefStrategy(string href)
        {
            _href = href;
        }

        public override void Apply(SelvivikButton button)
        {
            base.Apply(button);
            button.Href = _href;
            // Href keeps the unresolved value, which DefaultStrategy reads, while ClientHref gets
            // the browser form, for example "~/a.aspx" resolved against the application path.
            button.ClientHref = button.ResolveClientUrl(button.Href);
        }
    }

    public class ClientTriggerStrategy : Strategy
    {
        private string _clientTriggerId;
        private string _clientTriggerFunction;

        public ClientTriggerStrategy(string clientTriggerId, string clientTriggerFunction)
        {
            _clientTriggerId = clientTriggerId;
            _clientTriggerFunction = clientTriggerFunction;
        }

        public override void Apply(SelvivikButton button)
        {
            base.Apply(button);
            // With id "grid1" and function "refresh()", the result is
            // "javascript:$find('grid1').refresh();", so the function text must carry its own
            // parentheses.
            button.ClientHref = String.Format(System.Globalization.CultureInfo.CurrentUICulture, StrategyConstants.INVOKE_CLIENT_COMPONENT_FORMAT_STRING, _clientTriggerId, _clientTriggerFunction);
        }
    }

    public class DefaultStrategy : Strategy
    {

        public DefaultStrategy()
        {
        }

        /// <summary>
        /// No reset: the href is computed from the button's current properties rather than
        /// replacing them.
        /// </summary>
        public override void Apply(SelvivikButton button)
        {
            button.ClientHref = BuildClientHrefString(button);
        }

        /// <summary>
        /// Priority order: disabled gives an empty script; a server trigger posts back to that
        /// control; a client trigger needs both id and function; a registered server click posts
        /// back to the button; an onclick attribute gives an empty script; no Href posts back to
        /// the button; otherwise the resolved Href.
        /// </summary>
        private string BuildClientHrefString(SelvivikButton button)
        {
            if (!button.Enabled)
            {
                return StrategyConstants.EMPTY_JS_STRING;
            }
            if (button.ServerTrigger != null)
            {
                StringBuilder postBackEventArguments = new StringBuilder();
                if (!String.IsNullOrEmpty(button.ServerTriggerEventName))
                {
                    // Name and each argument are URL-encoded so a '|' inside a value becomes "%7c"
                    // and cannot be mistaken for the separator.
                    postBackEventArguments.Append(HttpUtility.UrlEncode(button.ServerTriggerEventName));
                    postBackEventArguments.Append("|");
                }
                if (button.ServerTriggerEventArgs.Count > 0)
                {
                    for (int i = 0; i < button.ServerTriggerEventArgs.Count; i++)
                    {
                        postBackEventArguments.Append(HttpUtility.UrlEncode(button.ServerTriggerEventArgs[i]));
                        postBackEventArguments.Append("|");
                    }
                }
                // Drops the trailing separator; for name "Save" and args "a b" and "c" the
                // argument is "Save|a+b|c". With nothing appended the builder stays empty and an
                // empty argument is posted.
                if (postBackEventArguments.Length > 0)
                {
                    postBackEventArguments.Remove(postBackEventArguments.Length - 1, 1);
                }
                return HtmlTemplateUtility.GetPostBackJSFunction(button.ServerTrigger.UniqueID, postBackEventArguments.ToString(), true);
            }
            // Both values are required; with only one set, the checks fall through to the later
            // cases.
            if (!String.IsNullOrEmpty(button.ClientTriggerId) && !String.IsNullOrEmpty(button.ClientTriggerFunction))
            {
                return String.Format(System.Globalization.CultureInfo.CurrentUICulture, StrategyConstants.INVOKE_CLIENT_COMPONENT_FORMAT_STRING, button.ClientTriggerId, button.ClientTriggerFunction);
            }
            if (button.IsServerClickRegistered)
            {
                return HtmlTemplateUtility.GetPostBackJSFunction(button.UniqueID, String.Empty, true);
            }
            // ExistClientEvent trims and lowercases attribute keys before comparing, so "OnClick"
            // also matches.
            if (button.ExistClientEvent("onclick"))
            {
                return StrategyConstants.EMPTY_JS_STRING;
            }
            // An empty Href falls back to a postback of the button itself.
            if (String.IsNullOrEmpty(button.Href))
            {
                return HtmlTemplateUtility.GetPostBackJSFunction(button.UniqueID, String.Empty, true);
            }
            else
            {
                return button.ResolveClientUrl(button.Href);
            }
        }
    }

    public class DisabledStrategy : Strategy
    {
        public DisabledStrategy()
        {
        }

        public override void Apply(SelvivikButton button)
        {
            base.Apply(button);
            // Set after the reset, since ResetButtonProperties sets Disabled to false.
            button.Disabled = true;
            button.ClientHref = "javascript:";
        }
    }

    public class ServerClickStrategy : Strategy
    {
        public ServerClickStrategy()
        {
        }

        public override void Apply(SelvivikButton button)
        {
            base.Apply(button);
            button.ClientHref = HtmlTemplateUtility.GetPostBackJSFunction(button.UniqueID, String.Empty, true);
        }
    }

    public class ServerTriggerStrategy : Strategy
    {
        private Control _serverTrigger;
        private string _serverTriggerEventName;
        private Collection<string> _serverTriggerEventArgs;

        public ServerTriggerStrategy(Control serverTrigger, string serverTriggerEventName, Collection<string> serverTriggerEventArgs)
        {
            _serverTrigger = serverTrigger;
            _serverTriggerEventName = serverTriggerEventName;
            _serverTriggerEventArgs = serverTriggerEventArgs;
        }

        public override void Apply(SelvivikButton button)
        {
            base.Apply(button);

            // Same encoding and joining as DefaultStrategy, but from this strategy's own fields; a
            // null argument collection is treated as empty.
            StringBuilder postBackEventArguments = new StringBuilder();
            if (!String.IsNullOrEmpty(_serverTriggerEventName))
            {
                postBackEventArguments.Append(HttpUtility.UrlEncode(_serverTriggerEventName));
                postBackEventArguments.Append("|");
            }
            if (_serverTriggerEventArgs != null && _serverTriggerEventArgs.Count > 0)
            {
                for (int i = 0; i < _serverTriggerEventArgs.Count; i++)
                {
                    postBackEventArguments.Append(HttpUtility.UrlEncode(_serverTriggerEventArgs[i]));
                    postBackEventArguments.Append("|");
                }
            }
            if (postBackEventArguments.Length > 0)
            {
                postBackEventArguments.Remove(postBackEventArguments.Length - 1, 1);
            }
            // The event arguments go to the trigger control's UniqueID, not the button's.
            button.ClientHref = HtmlTemplateUtility.GetPostBackJSFunction(_serverTrigger.UniqueID, postBackEventArguments.ToString(), true);
        }
    }

    internal sealed class StrategyConstants
    {
        public const string EMPTY_JS_STRING = "javascript:";
        public const string INVOKE_CLIENT_COMPONENT_FORMAT_STRING = "javascript:$find('{0}').{1};";

        /// <summary>
        /// The private constructor keeps the class to constants only.
        /// </summary>
        private StrategyConstants()
        {
        }
    }
}
