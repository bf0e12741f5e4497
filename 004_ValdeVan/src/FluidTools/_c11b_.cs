using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Web.Script.Serialization;

using Microsoft.Win32;
using GalriVia;
using ValdeVan.FluidTools.Network.Rla;

namespace FluidTools
{
	/// <summary>
	/// The built-in RLA licence handler of the start (MainFrame keeps it as rlaBuildInHandler): it logs in at the RLA
	/// licence server (_f27ec_, through the user's dialog _f27eb_), starts the chosen product licences, keeps the
	/// started licences (Initialize) and renews them while the program runs (UpdateLicense). The server's address is
	/// the user's setting "ServerList" under RegistryPath (this machine unless set); a server that does not answer
	/// or refuses leaves the program without a licence. It also hands the client the message encryption it asks for.
	/// </summary>
	public class _c11b_ : IRlaEncryptionProvider, IDisposable
	{
		/// <summary>The user's RLA settings key; the start offers the RLA login first when it exists.</summary>
		public static string RegistryPath { get { return MainFrame.RegKeyRoot + @"\Rla"; } }

		public static bool RegistryPathPresent
		{
			get
			{
				try
				{
					using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath))
						return key != null;
				}
				catch
				{
					return false;
				}
			}
		}

		public readonly RlaClientEx _f27ec_;
		public readonly IRlaInteractionProvider _f27eb_;
		private readonly List<string> started_products = new List<string>();

		/// <summary>
		/// Since when the licence server has not been reached: set at creation, when the licences
		/// are started and after each renewal that went through. The main window's status tick
		/// (ReloginDialog) warns 120/360/720 s after it.
		/// </summary>
		public DateTime login_dlg_time = DateTime.Now;

		public _c11b_(string appName, string appVersion)
		{
			_f27eb_ = new FluidDrawInteractionProvider(RegistryPath, form => SharedResources.TranslateControls(form), text => SharedResources.TransProg(text));
			string servers = null;
			try
			{
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryPath))
					servers = key?.GetValue("ServerList") as string;
			}
			catch { }
			if (string.IsNullOrEmpty(servers))
				servers = "http://localhost/software/fluiddraw/rla/getservers.pl";
			RlaWebAccess access = RlaWebAccess.Initialize(appName, appVersion, SharedResources.language_program, this, servers.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
			_f27ec_ = new RlaClientEx(access, _f27eb_);
		}

		/// <summary>Keeps the licences the server started (the JSON StartLicenses returns: the product codes).</summary>
		public void Initialize(string licenseJson)
		{
			started_products.Clear();
			login_dlg_time = DateTime.Now;
			try
			{
				Dictionary<string, object> data = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(licenseJson);
				if (data != null && data.TryGetValue("CmProductCode", out object codes) && codes is IEnumerable list)
					foreach (object code in list)
						started_products.Add(Convert.ToString(code));
			}
			catch { }
		}

		/// <summary>Renews each started licence at the server (the licence timer calls it); failures are left to the caller.</summary>
		public async Task UpdateLicense()
		{
			Updating = true;
			try
			{
				bool all_renewed = true;
				for (int i = 0; i < started_products.Count; i++)
				{
					var result = await _f27ec_.UpdateLicense(i).ConfigureAwait(false);
					if (result == null || !result.IsSuccess)
						all_renewed = false;
				}
				// Only a renewal that reached the server for every licence restarts the count.
				if (all_renewed)
					login_dlg_time = DateTime.Now;
			}
			finally
			{
				Updating = false;
			}
		}

		/// <summary>True while the started licences are being renewed at the server.</summary>
		public bool Updating { get; private set; }

		public void Dispose()
		{
			try
			{
				_f27ec_.Disconnect().Wait(2000);
			}
			catch { }
		}

		public string EncryptText(string txt, string strForHashCalc) { return MainFrame.RLA.EncryptText(txt, strForHashCalc); }
		public string DecryptText(string txt, string strForHashCalc) { return MainFrame.RLA.DecryptText(txt, strForHashCalc); }
		public string EncryptIndex(int index, int processId, string userGuid) { return EncryptText(index + "\t" + processId, userGuid); }

		public (int, string) DecryptIndex(string serverData, string userGuid)
		{
			try
			{
				string[] parts = DecryptText(serverData, userGuid).Split(new[] { '\t' }, 2);
				return (int.Parse(parts[0]), parts.Length > 1 ? parts[1] : null);
			}
			catch
			{
				return (-1, null);
			}
		}
	}
}
