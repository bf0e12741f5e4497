using System;
using System.IO;
using System.Net;
using System.Web.Script.Serialization;
using EvleNia;
using MelleLin;

namespace PelmeZa
{
	/// <summary>
	/// Partial json data structures for parsing responses from the Crm Gateway.
	/// Only fields needed by the client are specified.
	/// </summary>
	public class JsonMessage
	{
		public JsonReturnMessage returnmessage;
		public class JsonReturnMessage
		{
			public UInt32 returncode;
			public string errortext;
			public UInt32 internalerrorcode;
			public string internalerrortext;
			public string version;
		}
	}

	public class JsonCmContainerType
	{
		public enum CmContainerType
		{
			CmDongle,
			CmActLicense,
			CmCloudContainer,
			CmCloudLiteContainer,
			CustomLicensing
		};

		public UInt32 id;
		public UInt32 firmcode;
		public string cmactid;
		public string name;

		public CmContainerType getCmContainerType()
		{
			// The firmcode checks run before the cmactid checks, so these firmcodes resolve even
			// when cmactid is null or not four characters long.
			if (firmcode == 101442) return CmContainerType.CmDongle; //demo company dongle
			if (firmcode == 5000121) return CmContainerType.CmActLicense; //demonstration license company
			if (firmcode == 101142) return CmContainerType.CmDongle;		//simulated exception

			// A null cmactid throws a NullReferenceException here rather than this message.
			if (cmactid.Length != 4) throw new Exception("cmactid does not have 4 digits.");

			// The exact matches must stay ahead of the StartsWith tests, because "2zzz" and "2yyy"
			// also start with "2" and would otherwise be classed as CmActLicense.
			if (cmactid == "1000")
				return CmContainerType.CmDongle;
			if (cmactid == "2zzz")
				return CmContainerType.CmCloudLiteContainer;
			if (cmactid == "2yyy")
				return CmContainerType.CustomLicensing;
			if (cmactid.StartsWith("2"))
				return CmContainerType.CmActLicense;
			if (cmactid.StartsWith("3"))
				return CmContainerType.CmCloudContainer;

			throw new Exception("Unknown CmContainerType.");
		}
	}

	public class JsonCmContainer
	{
		public string cmserial;
		public UInt32 firmcode;
		public string cmactid;
		public string hostname;
		public string hostid;
		public bool restorable;
	}

	public class JsonLicense
	{
		/// <summary>
		/// Each member is a single bit, so several actions combine in one actionmask. For example,
		/// a mask of 5 (1 | 4) allows Activate and Reactivate.
		/// </summary>
		public enum Action
		{
			Activate = 1 << 0,
			Deactivate = 1 << 1,
			Reactivate = 1 << 2,
			Confirm = 1 << 3,
			SplitLicenses = 1 << 4,
			SplitUnits = 1 << 5,
			AutoUpdate = 1 << 6,
			Withdraw = 1 << 7,
			ToBeReplaced = 1 << 8,
			Replace = 1 << 9
		};

		public UInt32 id;
		public string name;
		public string itemid;
		public UInt32 actionmask;
		public UInt32[] cmcontainertypeids;
		public string cmcontainer;
		/// <summary>
		/// Nullable because the server may send no value or null here; a missing key leaves null.
		/// </summary>
		public UInt32? activationdate;
		public UInt32? replacedlicenseid;

		/// <summary>
		/// True only when every bit of the action is set in actionmask. With the single-bit members
		/// this is a plain bit test.
		/// </summary>
		bool IsActionPossible(Action action)
		{
			return ( actionmask & (UInt32) action ) == (UInt32) action;
		}

		public bool ActionActivate {
			get { return IsActionPossible(Action.Activate); }
		}

		public bool ActionDeactivate {
			get { return IsActionPossible(Action.Deactivate); }
		}

		public bool ActionReactivate {
			get { return IsActionPossible(Action.Reactivate); }
		}

		public bool ActionConfirm {
			get { return IsActionPossible(Action.Confirm); }
		}

		public bool ActionSplitLicenses {
			get { return IsActionPossible(Action.SplitLicenses); }
		}

		public bool ActionSplitUnits {
			get { return IsActionPossible(Action.SplitUnits); }
		}

		public bool ActionAutoUpdate {
			get { return IsActionPossible(Action.AutoUpdate); }
		}

		public bool ActionWithdraw {
			get { return IsActionPossible(Action.Withdraw); }
		}

		public bool ActionToBeReplaced {
			get { return IsActionPossible(Action.ToBeReplaced); }
		}

		public bool ActionReplace {
			get { return IsActionPossible(Action.Replace); }
		}
	}

	public class JsonTicket
	{
		public string id;
		public JsonLicense[] licenses;
		public bool tempblocked;
	}

	public class JsonTicketInformation : JsonMessage
	{
		public JsonTicketInformationResult result;

		public class JsonTicketInformationResult
		{
			public JsonCmContainerType[] cmcontainertypes;
            public JsonCmContainer[] cmcontainers;
            public JsonTicket[] tickets;
		}
	}

	public class JsonUpdate : JsonMessage
	{
		public JsonUpdateResult result;

		public class JsonUpdateResult
		{
			public string content;
			public UInt32 length;
			public string md5;
		}
	}

	public class JsonConfirmation : JsonMessage
	{
		public JsonConfirmationResult result;
		public class JsonConfirmationResult
		{
			public string status;
		}
	}

    /// <summary>
    /// Enum with possible return codes of gateway calls.
    /// </summary>
    public enum JsonReturnType
    {
        /// <summary>
        /// The call was successful and the returned data can be used.
        /// </summary>
        Ok,
        /// <summary>
        /// The requested data was not available on the gateway or already processed.
        /// </summary>
        NotFound,
        /// <summary>
        /// The requested action failed.
        /// </summary>
        ClientError,
        /// <summary>
        /// The requested action failed because an error ocurred on the server.
        /// This may mean that the call was not logged on the server.
        /// </summary>
        ServerError,
        /// <summary>
        /// The server returned a response that was not understood by the calling library.
        /// </summary>
        ServerFormatError,
        /// <summary>
        /// The server was unable to be contacted.
        /// </summary>
        ServerNotFound,
        /// <summary>
        /// The server can be contacted but is temporarily unavailable..
        /// </summary>
        TemporarilyUnreachable,
        /// <summary>
        /// An unknown error occured which was not handled by the library.
        /// </summary>
        UnknownError
    };

    /// <summary>
    /// Thin client for the gateway's PHP endpoints. Every call is a form-encoded POST whose JSON
    /// answer is read twice: once as JsonMessage to classify the return code, then as the caller's
    /// type.
    /// </summary>
    public class GatewayCall
    {
        private string _urlServer = "";
        /// <summary>
        /// Endpoint names are appended directly to _urlServer, so urlServer must end with the path
        /// separator.
        /// </summary>
        private string _urlConfirmLicenseUpdate = "doConfirmLicenseUpdate2.php";
        private string _urlGetLicenseInformationFile = "doGetLicenseInformationFile2.php";
        private string _urlGetLicenseUpdateAgain = "doGetLicenseUpdateAgain2.php";
        private string _urlGetTicketInformation = "doGetTicketInformation2.php";
        private string _urlLicenseUpdate = "doLicenseUpdate2.php";
        private string _lang = "";
        private string _comment = "";
        /// <summary>
        /// Sent with every request as requiredversion.
        /// </summary>
        private string _requiredVersion = "1904";

        public GatewayCall(string urlServer)
        {
            this._urlServer = urlServer;
            _lang = "en";
            _comment = "";
        }

        /// <summary>
        /// Optional comment, which are transferred to the gateway server. Invalid XML
        /// characters have to be escaped with &#..;
        /// </summary>
        public string Comment {
            get { return _comment; }
            set { _comment = value; }
        }

        /// <summary>
        /// The language to be returned by the server.
        /// </summary>
        public string Language {
            get { return _lang; }
            set { _lang = value; }
        }

        /// <summary>
        /// Retrieves information about a ticket.
        /// </summary>
        /// <param name="ticket">String which identifies the ticket.</param>
        /// <param name="ticketInformation">Information, that the function returns.</param>
        /// <returns>
        /// JsonReturnType.Ok if the call succeeded. Check  the gateway result to determine
        /// if the server succeeded.
        /// </returns>
        public JsonReturnType GetTicketInformation(string ticket, out JsonTicketInformation ticketInformation)
        {
            string query = String.Format("id={0}", ticket);
            return CreateAndParseRequest<JsonTicketInformation>(_urlGetTicketInformation, query, out ticketInformation);
        }

        /// <summary>
        /// Performs the activation of licenses to the given firmware code and the given
        /// CmActContainerID. Handles licenses on all containers of the given FirmCode.
        /// </summary>
        /// <param name="ticket">The ticket id.</param>
        /// <param name="firmCode">The FirmCode of the container type, to which the licenses are to be activated.</param>
        /// <param name="context">Can be used by the server to keep a context between call to doGetTicketInformation
        /// and the call of the activation function.</param>
        /// <param name="licensesIds">Licenses which are to be activated. Ids must be separated with a commata. Leave
        /// empty to activate all licenses.</param>
        /// <param name="cmActId">The license firmware identifier. Usually is first digit zero.</param>
        /// <param name="getLicenses">If the server returns license data for writing, they can be retrieved here.</param>
        /// <returns>JsonReturnType.Ok if server was reached and encrypted license data were returned.
        ///          In other cases the Server returns the reason as string.
        /// </returns>
        public JsonReturnType DoActivation(string ticket,
            UInt32 firmCode, string context, string licensesIds,
            string cmActId, out JsonUpdate getLicenses)
        {
            // "get" is the lcaction value that the server treats as an activation.
            return DoLicenseUpdate(ticket, firmCode, context, licensesIds,
                cmActId, "", "", "get", out getLicenses);
        }

        /// <summary>
        /// Performs the reactivation of already activated licenses to the given firmware code and the given
        /// CmActContainerID. Handles licenses on all containers of the given FirmCode.
        /// </summary>
        /// <param name="ticket">The ticket id.</param>
        /// <param name="firmCode">The FirmCode of the container type, to which the licenses are to be activated.</param>
        /// <param name="context">Can be used by the server to keep a context between call to doGetTicketInformation
        /// and the call of the activation function.</param>
        /// <param name="licensesIds">Licenses which are to be activated. Ids must be separated with a commata. Leave
        /// empty to activate all licenses.</param>
        /// <param name="cmActId">The license firmware identifier. Usually is first digit zero.</param>
        /// <param name="getLicenses">If the server returns license data for writing, they can be retrieved here.</param>
        /// <returns>JsonReturnType.Ok if server was reached and encrypted license data were returned.
        ///          In other cases the Server returns the reason as string.
        /// </returns>
        public JsonReturnType DoReactivation(string ticket,
            UInt32 firmCode, string context, string licensesIds,
            string cmActId, out JsonUpdate getLicenses)
        {
            return DoLicenseUpdate(ticket, firmCode, context, licensesIds,
                cmActId, "", "", "reactivate", out getLicenses);
        }

        /// <summary>
        /// Performs the deactivation of licenses to the given firmware code and the given
        /// CmActContainerID. Handles licenses on all containers of the given FirmCode.
        /// </summary>
        /// <param name="ticket">The ticket id.</param>
        /// <param name="firmCode">The FirmCode of the container type, to which the licenses are to be deactivated.</param>
        /// <param name="context">Can be used by the server to keep a context between call to doGetTicketInformation
        /// and the call of the deactivation function.</param>
        /// <param name="licensesIds">Licenses which are to be deactivated. Ids must be separated with a comma. Leave
        /// empty to deactivate all licenses.</param>
        /// <param name="cmActId">The license firmware identifier. Usually is first digit zero.</param>
        /// <param name="serial">Serial number of the dongle, which is to be deactivated.</param>
        /// <param name="getLicenses">If the server returns license data for writing, they can be retrieved here.</param>
        /// <returns>JsonReturnType.Ok if server was reached and encrypted license data were returned.
        ///          In other cases the Server returns the reason as string.
        /// </returns>
        public JsonReturnType DoDeactivation(string ticket,
            UInt32 firmCode, string context, string licensesIds,
            string cmActId, string serial, out JsonUpdate getLicenses)
        {
            return DoLicenseUpdate(ticket, firmCode, context, licensesIds,
                cmActId, serial, "", "deactivate", out getLicenses);
        }

        /// <summary>
        /// Performs an update of a license, which was activated with a del license in first call
        /// </summary>
        /// <param name="firmCode">The FirmCode of the container type, to which the licenses are to be updated.</param>
        /// <param name="context">Can be used by the server to keep a context between call to doGetTicketInformation
        /// and the call of the update function.</param>
        /// <param name="cmActId">The license firmware identifier. Usually is first digit zero.</param>
        /// <param name="getLicenses">If the server returns license data for writing, they can be retrieved here.</param>
        /// <returns>JsonReturnType.Ok if server was reached and encrypted license data were returned.
        ///          In other cases the Server returns the reason as string.
        /// </returns>
        public JsonReturnType DoAutoUpdate(UInt32 firmCode, string context,
            string cmActId, out JsonUpdate getLicenses)
        {
            // No ticket is sent, so the server identifies the licences from firmCode, context and
            // cmActId alone.
            return DoLicenseUpdate("", firmCode, context, "", cmActId,
                "", "", "autoupdate", out getLicenses);
        }

        /// <summary>
        /// Moves existing licenses from a cmActContainer to a new container.
        /// </summary>
        /// <param name="ticket">The ticket id.</param>
        /// <param name="firmCode">The FirmCode of the container type, to which the licenses are to be restored.</param>
        /// <param name="context">Can be used by the server to keep a context between call to doGetTicketInformation
        ///  and the call of the restore function.</param>
        /// <param name="oldCmActSerial">The License Firmware Code is to be restored from.</param>
        /// <param name="getLicenses">If the server returns license data for writing, they can be retrieved here.</param>
        /// <returns>JsonReturnType.Ok if server was reached and encrypted license data were returned.
        ///          In other cases the Server returns the reason as string.
        /// </returns>
        public JsonReturnType DoContainerRestore(string ticket,
            UInt32 firmCode, string context, string oldCmActSerial, out JsonUpdate getLicenses)
        {
            // Both cmactid and cmserial are sent empty; the source container is named only through
            // oldcmactserial.
            return DoLicenseUpdate(ticket, firmCode, context, "", "", "",
                oldCmActSerial, "containerrestore", out getLicenses);
        }

        /// <summary>
        /// Confirms the update of the license on a certain container.
        /// </summary>
        /// <param name="context">Can be used by the server to keep a context between call to doGetTicketInformation
        /// and the call of the confirm function.</param>
        /// <param name="ticket">The ticket id.</param>
        /// <param name="serial">Serial number of the container, for which the update is to be confirmed.</param>
        /// <param name="confirmation">Information about the confirmation, if necessary.</param>
        /// <returns>JsonReturnType.Ok if server was reached and encrypted license data were returned.
        ///          In other cases the Server returns the reason as string.
        /// </returns>
        public JsonReturnType ConfirmLicenseUpdate(string context, string ticket,
            string serial, out JsonConfirmation confirmation)
        {
            // Values are inserted as given. Only '+' is escaped later, so callers must not pass
            // '&' or '=' inside them.
            string query = String.Format("id={0}&cmserial={1}&context={2}",
                ticket, serial, context);
            return CreateAndParseRequest<JsonConfirmation>(_urlConfirmLicenseUpdate,
                query, out confirmation);
        }

        /// <summary>
        /// Retrieves a firmware update file for a CmActContainer. Update files may not be available
        /// for all firmware types and versions.
        /// </summary>
        /// <param name="firmCode">The FirmCode of the container type, to which the licenses are to be updated.</param>
        /// <param name="cmActId">The license firmware identifier. Usually is first digit zero.</param>
        /// <param name="update">When the call returns an update which was found, it can be retrieved here.</param>
        /// <returns>JsonReturnType.Ok when the gateway could be reached. Check the update to determine if
        /// an update was found.</returns>
        public JsonReturnType GetLicenseInformationFile(UInt32 firmCode, string cmActId, out JsonUpdate update)
        {
            string query = String.Format("firmcode={0}&cmactid={1}",
                firmCode, cmActId);
            return CreateAndParseRequest<JsonUpdate>(
                _urlGetLicenseInformationFile, query, out update);
        }

        /// <summary>
        /// Repeats an update already performed with a ticket.
        /// </summary>
        /// <param name="ticket">The ticket id.</param>
        /// <param name="serial">Serial number of the container.</param>
        /// <param name="update">When the call returns an update which was found, it can be retrieved here.</param>
        /// <returns>JsonReturnType.Ok when the gateway could be reached. The server returns an error
        /// if the update could not be found.</returns>
        public JsonReturnType DoLicenseUpdateAgain(string ticket, string serial, out JsonUpdate update)
        {
            // base64=0 is sent as a fixed flag.
            string query = String.Format("id={0}&cmserial={1}&base64=0",
                ticket, serial);
            return CreateAndParseRequest<JsonUpdate>(
                _urlGetLicenseUpdateAgain, query, out update);
        }

        public JsonReturnType DoLicenseUpdate(string ticket, UInt32 firmCode,
            string context, string licensesIds, string cmActId, string serial, 
            string oldCmActSerial,
            string licenseUpdateType, out JsonUpdate update)
        {
            // The placeholder order is not the argument order: {4} (cmActId) is placed last in the
            // string, after {7}. Keep indices and arguments in step when adding fields.
            string query = String.Format(
                "id={0}&firmcode={1}&context={2}&ticketlicenseids={3}" +
                "&lcaction={5}&cmserial={6}&oldcmactserial={7}&cmactid={4}" +
               "&comment={8}",
                ticket, firmCode, context, licensesIds, cmActId, licenseUpdateType,
                serial, oldCmActSerial, _comment);
            return CreateAndParseRequest<JsonUpdate>(_urlLicenseUpdate, query, out update);
        }

        private JsonReturnType CreateAndParseRequest<T>(string function, string query, out T jsonObject)
        {
            string url = _urlServer + function;
            // Every request gets lang, modus and requiredversion appended. The query must
            // therefore already be non-empty so that '&' joins correctly.
            query += String.Format("&lang={0}&modus=gateway&requiredversion={1}", _lang, _requiredVersion);

            // The out value stays null when the call returns early, so callers must check the
            // return value before using it.
            jsonObject = default(T);

            string response;
            string message;

            JsonReturnType ret = DoHttpRequest(url, query, out response, out message);
            // ClientError and ServerError fall through on purpose. The body is still deserialized,
            // so the caller can read returnmessage.errortext.
            if (ret == JsonReturnType.ServerNotFound ||
                ret == JsonReturnType.TemporarilyUnreachable ||
                ret == JsonReturnType.ServerFormatError)
            {
                return ret;
            }

            try {
                JavaScriptSerializer jsSer = new JavaScriptSerializer();
                jsonObject = jsSer.Deserialize<T>(response);
            }
            catch {
                // A body that parsed as JsonMessage but not as T is reported as UnknownError, not
                // ServerFormatError.
                return JsonReturnType.UnknownError;
            }

            return ret;
        }

        private JsonReturnType DoHttpRequest(string url, string query, out string response, out string message)
        {
            response = "";
            message = "";
            // In form-urlencoded bodies a '+' is decoded as a space. Escaping it keeps '+'
            // characters in values such as base64 data. No other character is encoded.
            query = query.Replace("+", "%2B");
            LormeRioAwareHttpWebRequest request = LormeRioAwareHttpWebRequest.Create(url,
                "Software\\ValdeVan\\CmLicenseManager", CodeMeterWrapper.proxyDialogTexts);

            if (request == null)
            {
                message = "Error: HTTP request failed!";
                return JsonReturnType.ServerNotFound;
            }

            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
			// The long timeout allows for slow license generation on the server. It is given in
			// milliseconds.
			request.Timeout = 15 * 60 * 1000;							//timeout 15 min = 900,000
            request.ParentForm = CodeMeterWrapper.proxyDialogParentWindow;

            try
            {
                request.RequestBody = query;

                StreamReader strenRes = new StreamReader(
                    request.GetResponse().GetResponseStream());
                response = strenRes.ReadToEnd();
                strenRes.Close();
                // GetResponse is called a second time here to close the response.
                request.GetResponse().Close();

                try {
                    JavaScriptSerializer jsonSer = new JavaScriptSerializer();
                    JsonMessage obj = jsonSer.Deserialize<JsonMessage>(response);

                    // A valid JSON body without returnmessage is not a gateway answer.
                    if (obj.returnmessage == null)
                        return JsonReturnType.ServerFormatError;

                    if (obj.returnmessage.returncode == 0)
                        return JsonReturnType.Ok;

                    // This single return code is mapped to ServerError; every other non-zero code
                    // counts as ClientError.
                    if (obj.returnmessage.returncode == 403046401)
                        return JsonReturnType.ServerError;

                    return JsonReturnType.ClientError;
                }
                catch {
                    return JsonReturnType.ServerFormatError;
                }
            }
            catch (WebException ex) {
                if (ex.Response != null) {
                    try {
                        // The cast and status check are wrapped in a try, so a response that is
                        // not an HttpWebResponse falls through to reading the body.
                        if (((HttpWebResponse)ex.Response).StatusCode ==
                            HttpStatusCode.ServiceUnavailable)
                            return JsonReturnType.TemporarilyUnreachable;
                    }
                    catch {
                    }

                    StreamReader strenRes = new StreamReader(
                        ex.Response.GetResponseStream());
                    // The error body is passed back in message, while the result is still
                    // ServerNotFound.
                    message = strenRes.ReadToEnd();
                }
                else
                    message = "Error: Reading response from Server failed!";
                return JsonReturnType.ServerNotFound;
            }
        }

        /// <summary>
        /// Returns 0 on success, -1 when no request object could be created, and -2 on any
        /// exception, including a failed decryption. An empty or whitespace response is left as is
        /// and still returns 0.
        /// </summary>
        public static int QueryAS_Server(string url, string query, int timeout_ms, out string response)
        {
            response = "";

            try {
                LormeRioAwareHttpWebRequest request = LormeRioAwareHttpWebRequest.Create(
					url, "Software\\ValdeVan\\CmLicenseManager", CodeMeterWrapper.proxyDialogTexts);

	            if (request == null)
					return -1;

                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.Timeout = timeout_ms;
				request.ParentForm = CodeMeterWrapper.proxyDialogParentWindow;

				request.RequestBody = query;

                StreamReader strenRes = new StreamReader(request.GetResponse().GetResponseStream());
                response = strenRes.ReadToEnd();
                strenRes.Close();

                request.GetResponse().Close();

                if (!string.IsNullOrWhiteSpace(response)) {
                    // The server answers with encrypted text; it is trimmed before decryption with
                    // the shared key epw.
                    response = Encryptor.DecryptText(response.Trim(), epw);
                }
            }
            catch {
                return -2;
            }
            return 0;
        }

        public static int GetAttributeValueFromAS_Server(string attribute, int timeout_ms, string ticket, out string value)
        {
            value = null;
			// The ticket is optional. When present it is trimmed, encrypted and appended as the
			// tid parameter after the attribute name.
			if (!string.IsNullOrWhiteSpace(ticket)) {
				ticket = Encryptor.EncryptText(ticket.Trim(), epw);
				attribute+= "&tid=" + ticket;
			}

			string s;
			// The second server is queried only when the first returns a negative code. If both
			// fail, value stays null and -1 is returned.
			if ((QueryAS_Server("https://www.shop.example/www/cgi/get_attribute_value.pl?", "name=" + attribute, timeout_ms, out s) < 0)
					&& (QueryAS_Server("https://www.shop-us.example/cgi/get_attribute_value.pl?", "name=" + attribute, timeout_ms, out s) < 0))
				return -1;
            
            // On success s may be an empty string, because QueryAS_Server treats an empty response
            // as success.
            value = s;
            return 0;
        }

        /// <summary>
        /// This is the key for both encrypting the ticket and decrypting server answers, so it must
        /// match the server side.
        /// </summary>
        public static string epw = "ENCRYPTION_PASSWORD_PLACEHOLDER";
    }
}
