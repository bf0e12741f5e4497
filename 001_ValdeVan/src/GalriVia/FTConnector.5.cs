using System.Collections.Generic;

namespace GalriVia
{
    // The names under which part 004 uses members of FTConnector that it holds under another name.
    public partial class FTConnector
    {
        /// <summary>Routes the connector's line around the obstacles (the drop's route optimizer).</summary>
        public void Hook(SetStatusTextDelegate statusCallback, List<RectangleD> obstacles) { _f3af4_(statusCallback, obstacles); }
    }
}
