namespace FTHatchingControl
{
    /// <summary>
    /// Told with true while the hatching dialog of a control is open, and with false afterwards,
    /// so the owner can lock itself meanwhile.
    /// </summary>
    public delegate void ActivateCallBackDelegate(bool do_lock);
}
