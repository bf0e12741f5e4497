/*
 * Supplies the interactive steps of the license flow: a login dialog, then the choice of which
 * product to start. Login shows a modal dialog over the given owner and returns the licenses and
 * offline-switch flag the dialog recorded. SelectProductsToStart then takes those licenses and
 * picks, from a fixed priority list of edition codes, the first edition that has a free license.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ValdeVan.FluidTools.Network.Rla
{
    public class FluidDrawInteractionProvider : IRlaInteractionProvider
    {
        private string _registryPath;

        public Action<Form> TranslateControls { get; }
        public Func<string, string> TranslateText { get; }

        public FluidDrawInteractionProvider(string registryPath, Action<Form> translateControls, Func<string, string> translateText)
        {
            _registryPath = registryPath;
            TranslateControls = translateControls;
            TranslateText = translateText;
        }

        public (RlaLicenses availableLicenses, bool switchToOfflineLicensing) Login(IWin32Window owner, IRlaWebAccess rlaWebAccess)
        {
            // The dialog is disposed when the using block ends, so its results must be read inside
            // the block after ShowDialog returns.
            using (var dialog = new FluidDrawLoginDialog(_registryPath, rlaWebAccess, TranslateControls, TranslateText))
            {
                dialog.ShowDialog(owner);
                return (dialog.AvailableLicenses, dialog.SwitchToOfflineLicensing);
            }
        }

        /// <summary>
        /// Returns a one-element list holding the first edition, in array order, with a free
        /// license, so earlier entries win. A null licenses object, no free edition or any
        /// exception gives an empty list, never null.
        /// </summary>
        public List<string> SelectProductsToStart(RlaLicenses availableLicenses)
        {
            try
            {
                var fluidDrawProductEditions = new string[]
                {
                    "FD700015",
                    "FDS00015",
                    "FDS00016",
                    "FDS00031"
                };

                if (availableLicenses != null)
                {
                    foreach (var curEdition in fluidDrawProductEditions)
                    {
                        if (availableLicenses.HasFreeLicenseFor(curEdition))
                        {
                            return new List<string>() { curEdition };
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return new List<string>();
        }
    }
}
