using System.Windows.Forms;

namespace CompCtrls
{
    // The page controls the component properties window (ObjectPropertiesDialog) keeps fields of. No code of this version creates
    // or reads those fields, so these types have no members of their own.

    /// <summary>DigitalConnectionControl under its other name (its designer file is DigitalConnectionControl.Designer.cs).</summary>
    public class _c24_ : DigitalConnectionControl { }

    // No readable class of these could be identified; each is a page control of the properties window.
    public class _c1b_ : UserControl { }
    public class _c22_ : UserControl { }
    public class _c2b_ : UserControl { }
    public class _c2d_ : UserControl { }
    public class _c35_ : UserControl { }
    public class _c3b_ : UserControl { }
    public class _c43_ : UserControl { }
    public class _c52_ : UserControl { }
    public class _c54_ : UserControl { }
    public class _c55_ : UserControl { }
    public class _c57_ : UserControl { }
    public class _c5b_ : UserControl { }
}
