/*
 * Holds server connection settings with fixed defaults: the loopback address, port 22350, timeouts
 * and a message size cap. ParseIpAddress replaces the address from dotted text, and the
 * ExecutablePath setter expands a home-directory placeholder before storing the path.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;

namespace CodeMeter;

internal class ServerConfig
{
    internal const ushort DefaultPort = 22350;

    internal const int DefaultTimeoutSeconds = 100;

    internal const int DefaultPollInterval = 300;

    internal const int DefaultSessionTimeoutSeconds = 120;

    internal const string LoopbackAddress = "127.0.0.1";

    internal const uint DefaultMaxMessageSize = 67108864u;

    internal const uint DefaultBufferSize = 131072u;

    public bool Enabled;

    private string executablePath;

    public ushort Port;

    public IPAddress Address;

    internal uint TimeoutSeconds;

    internal ulong PollIntervalMs;

    internal int SessionTimeoutSeconds;

    internal uint MaxMessageSize;

    public bool Verbose;

    public string ExecutablePath
    {
        get
        {
            return executablePath;
        }
        set
        {
            ResolveExecutablePath(value);
        }
    }

    /// <summary>
    /// Computed as ulong, so the default 100 seconds becomes 100000 and large values do not
    /// overflow uint.
    /// </summary>
    internal ulong TimeoutMilliseconds
    {
        get
        {
            return TimeoutSeconds * 1000UL;
        }
    }

    public ServerConfig()
    {
        Enabled = true;
        ExecutablePath = "";
        Port = 22350;
        // This is the same value ParseIpAddress builds from the loopback text.
        Address = new IPAddress(16777343L);
        Verbose = false;
        TimeoutSeconds = 100u;
        PollIntervalMs = 300uL;
        SessionTimeoutSeconds = 120;
        MaxMessageSize = 67108864u;
    }

    public void ParseIpAddress(string text)
    {
        string[] array = text.Split('.');
        if (array.Length != 4)
        {
            return;
        }

        long num = 0L;
        int num2 = 3;
        while (num2 >= 0)
        {
            num <<= 8;
            num |= Convert.ToByte(array[num2]);
            num2--;
        }

        // An all-zero address is replaced by loopback.
        if (num == 0L)
        {
            Address = new IPAddress(16777343L);
        }
        else
        {
            Address = new IPAddress(num);
        }
    }

    private void ResolveExecutablePath(string path)
    {
        // The placeholder resolves to CodeMeter.exe in the directory of the assembly returned by
        // GetCallingAssembly; any other text is stored as given.
        if ("$(CODEMETER_HOME)" == path)
        {
            FileInfo fileInfo = new FileInfo(Path.Combine(Path.GetDirectoryName(Assembly.GetCallingAssembly().Location), "CodeMeter.exe"));
            executablePath = fileInfo.FullName;
        }
        else
        {
            executablePath = path;
        }
    }
}
