/*
 * Supplies the user-facing side of Rla licensing. It provides control and text translation
 * helpers, a login step taking an owner window, and selection of the products to start.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ValdeVan.FluidTools.Network.Rla
{
    public interface IRlaInteractionProvider
    {
        Action<Form> TranslateControls { get; }
        Func<string, string> TranslateText { get; }

        (RlaLicenses availableLicenses, bool switchToOfflineLicensing) Login(IWin32Window owner, IRlaWebAccess rlaWebAccess);
        List<string> SelectProductsToStart(RlaLicenses availableLicenses);
    }
}
