namespace GalriVia
{
    /// <summary>
    /// Handle of one of the main window's timers. The main window keeps fields of this type
    /// (mTimerHandle1..5) and uses nothing of it, so it has no members.
    /// </summary>
    public class FTTimerHandle
    {
    }

    /// <summary>
    /// The main window's update threads (mUpdateThread, mBackgroundUpdateThread). The main window
    /// keeps fields of this type and uses nothing of it, so it has no members.
    /// </summary>
    public class UpdateThread
    {
    }
}
