/*
 * Encrypts and decrypts text together with a hash string, and encodes an index with a process id
 * and user GUID.
 */
namespace ValdeVan.FluidTools.Network.Rla
{
    public interface IRlaEncryptionProvider
    {
        string EncryptText(string txt, string strForHashCalc);
        string DecryptText(string txt, string strForHashCalc);
        string EncryptIndex(int index, int processId, string userGuid);
        (int, string) DecryptIndex(string serverData, string userGuid);
    }
}
