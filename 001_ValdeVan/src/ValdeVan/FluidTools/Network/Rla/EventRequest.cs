/*
 * Request objects that RlaWebAccess serializes to JSON and sends to the license server in the
 * query string. EventRequest carries the event name plus the app name and version. InfoRequest
 * ("Info") adds the login identity and client details, and StartRequest ("Start") adds the product
 * codes to start. Callers replace the default app name and version through the settable
 * properties.
 */
using System.Collections.Generic;
using System;

namespace ValdeVan.FluidTools.Network.Rla
{
    /// <summary>
    /// JSON object used to initialize a connection to a license server.
    /// </summary>
    public class EventRequest
    {
        public string AppVersion { get; set; }
        public string AppName { get; set; }
        public string Event { get; }

        /// <summary>
        /// The event name is fixed here and is read-only, so each subclass sets its event through
        /// the base call. The app name and version set here are only defaults, which RlaWebAccess
        /// overwrites in every object initializer.
        /// </summary>
        public EventRequest(string event_)
        {
            Event = event_;
            AppVersion = "1.8.0.0";
            AppName = "FluidDraw";
        }
    }

    /// <summary>
    /// JSON object used to log in with an authorized user.
    /// User needs a regular account to do so.
    /// </summary>
    public class InfoRequest : EventRequest
    {
        /// <summary>
        /// Guid generated from this instance
        /// </summary>
        public string User { get; set; }

        public string Name { get; set; }

        public string Group { get; set; }

        public string Password { get; set; }

        public string Proc { get; set; }

        public string Hash { get; set; }

        public string Language { get; set; }

        public string TimeZone { get; set; }

        public InfoRequest() : base("Info")
        {
        }
    }

    /// <summary>
    /// JSON object used to start specific licenses.
    /// </summary>
    public class StartRequest : EventRequest
    {
        public string Name { get; set; }

        public List<string> StartedProductCodes { get; private set; }

        public StartRequest(List<string> startedProductCodes) : base("Start")
        {
            StartedProductCodes = startedProductCodes;
        }
    }
}
