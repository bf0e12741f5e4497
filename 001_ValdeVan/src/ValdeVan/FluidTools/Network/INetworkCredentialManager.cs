using System.Net;

namespace ValdeVan.FluidTools.Network
{
    /// <summary>
    /// Just encapsulates credentials management in a class with an interface.
    /// </summary>
    public interface INetworkCredentialManager
    {
        NetworkCredential Credentials { get; }

        /// <summary>
        /// Lets callers decide whether to call SaveCredentials after a login.
        /// </summary>
        bool CredentialsShouldBeSaved { get; }

        void LoadCredentials();

        void SaveCredentials();

        bool AskForCredentials();
    }
}
