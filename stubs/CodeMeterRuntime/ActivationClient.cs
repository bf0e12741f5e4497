// Stand-in for the licence runtime's .NET API (the runtime always refuses): the client's error texts,
// which part 003's profile reader formats its messages with.
using System.Resources;

namespace CodeMeter
{
    public static class ActivationClient
    {
        private static readonly ResourceManager errorTexts = new ResourceManager("CodeMeter.lang.ErrorTexts", typeof(ActivationClient).Assembly);

        public static ResourceManager GetResourceManager()
        {
            return errorTexts;
        }
    }
}
