namespace RefCtrl
{
    /// <summary>
    /// The reference format control under the names the options and the designation dialogs use.
    /// </summary>
    public class _c2b9_ : ReferenceFormatControl
    {
        /// <summary>Write-only: shows or hides the reset button.</summary>
        public bool ShowResetButton { set { SetResetButtonVisible(value); } }
        public void _f998_(string formatDesignation, bool suppressInherited) { SetFormat(formatDesignation, suppressInherited); }
        public string BuildFormat() { return GetFormat(); }
        public bool _f4dea_() { return GetSuppressInherited(); }
    }

    public partial class ReferenceFormatControl
    {
        protected void SetResetButtonVisible(bool visible) { buttonReset.Visible = visible; }
    }
}
