namespace Selvivik.TellMeMore.Web.Common
{
    using System;
    using Selvivik.TellMeMore.BusinessData.Content.Global;
    using Selvivik.TellMeMore.BusinessData.Navigation.Context;
    using Selvivik.TellMeMore.Types;
    using Selvivik.Types;

    /// <summary>
    /// The start activity parameter class
    /// </summary>
    [Serializable]
    public abstract class StartActivityParameter
    {
        /// <summary>
        /// Gets or sets the navigation context.
        /// </summary>
        /// <value>
        /// The context.
        /// </value>
        public NavigationContext Context { get; set; }

        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>
        /// The mode.
        /// </value>
        public NavigationMode Mode { get; set; }
    }

    /// <summary>
    /// The StartGuidedActivityParameter class.
    /// </summary>
    [Serializable]
    public class StartGuidedActivityParameter : StartActivityParameter
    {
        /// <summary>
        /// Gets or sets the context.
        /// </summary>
        /// <value>
        /// The context.
        /// </value>
        public new NavigationContextGuided Context 
        { 
            get
            {
                // Yields null when the stored context is of another navigation type.
                return base.Context as NavigationContextGuided;
            }
            
            set
            {
                base.Context = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StartGuidedActivityParameter"/> class.
        /// </summary>
        public StartGuidedActivityParameter()
        {
            // Each subclass fixes its own mode in its constructor; the factory relies on this
            // rather than setting the mode.
            this.Mode = NavigationMode.Guided;
        }
    }

    /// <summary>
    /// The StartLinkActivityParameter class.
    /// </summary>
    [Serializable]
    public class StartLinkActivityParameter : StartActivityParameter
    {
        /// <summary>
        /// Gets or sets the link.
        /// </summary>
        /// <value>
        /// The link.
        /// </value>
        public Link Link { get; set; }

        /// <summary>
        /// Gets or sets the tracking id.
        /// </summary>
        /// <value>
        /// The tracking id.
        /// </value>
        public SelvivikId TrackingId { get; set; }

        /// <summary>
        /// Gets or sets the link owner id.
        /// </summary>
        /// <value>
        /// The link owner id.
        /// </value>
        public SelvivikId LinkOwnerId { get; set; }

        /// <summary>
        /// Gets or sets the tag.
        /// </summary>
        /// <value>
        /// The tag.
        /// </value>
        public object Tag { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="StartLinkActivityParameter"/> class.
        /// </summary>
        public StartLinkActivityParameter()
        {
            this.Mode = NavigationMode.Link;
        }
    }

    /// <summary>
    /// The StartFreeActivityParameter class.
    /// </summary>
    [Serializable]
    public class StartFreeActivityParameter : StartActivityParameter
    {
        /// <summary>
        /// Gets or sets the context.
        /// </summary>
        /// <value>
        /// The context.
        /// </value>
        public new NavigationContextFree Context
        { 
            get
            {
                return base.Context as NavigationContextFree;
            }
            
            set
            {
                base.Context = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StartFreeActivityParameter"/> class.
        /// </summary>
        public StartFreeActivityParameter()
        {
            this.Mode = NavigationMode.Free;
        }
    }

    /// <summary>
    /// The StartLibraryActivityParameter class.
    /// </summary>
    [Serializable]
    public class StartLibraryActivityParameter : StartActivityParameter
    {
        /// <summary>
        /// Gets or sets the context.
        /// </summary>
        /// <value>
        /// The context.
        /// </value>
        public new NavigationContextLibrary Context
        { 
            get
            {
                return base.Context as NavigationContextLibrary;
            }
            
            set
            {
                base.Context = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StartLibraryActivityParameter"/> class.
        /// </summary>
        public StartLibraryActivityParameter()
        {
            this.Mode = NavigationMode.Library;
        }
    }

    /// <summary>
    /// The factory for start activity parameters.
    /// </summary>
    public static class StartActivityParameterFactory
    {
        /// <summary>
        /// Creates the parameter.
        /// </summary>
        /// <param name="context">The context of the start activity parameter.</param>
        /// <returns>The <see cref="StartActivityParameter"/>.</returns>
        public static StartActivityParameter CreateParameter(NavigationContext context)
        {
            // An unlisted mode leaves the parameter null, so callers must check for null.
            StartActivityParameter parameter = null;
            switch (context.Mode)
            {
                case NavigationMode.Free:
                    parameter = new StartFreeActivityParameter();
                    break;
                case NavigationMode.Guided:
                    parameter = new StartGuidedActivityParameter();
                    break;
                case NavigationMode.Library:
                    parameter = new StartLibraryActivityParameter();
                    break;
                case NavigationMode.Link:
                    parameter = new StartLinkActivityParameter();
                    break;
            }

            if (parameter != null)
            {
                // Assigned through the base property, so the context keeps its full type even
                // where the subclass property would cast it.
                parameter.Context = context;
            }

            return parameter;
        }
    }
}
