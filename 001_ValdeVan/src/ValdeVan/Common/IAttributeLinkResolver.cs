namespace ValdeVan.Common
{
    /// <summary>
    /// Schnittstelle für eine Wrapper-Klasse, die die Schnittstelle zwischen den Fluid Tools und FTKernel.dll darstellt.
    /// </summary>
    public interface IReferencesResolver
    {
        /// <summary>
        /// Erzeugt den Text wie vom Verweis in attributeLink beschrieben. Der Text darf HTML-Codierungen beinhalten.
        /// </summary>
        string ResolveAttributeLink(string attributeLink, long objectId);

        /// <summary>
        /// Erzeugt den Text wie vom Verweis in attributeLink beschrieben für mehrere Objekte.
        /// </summary>
        /// <param name="attributeLink"></param>
        /// <param name="objectIds"></param>
        /// <param name="mediaFound"></param>
        /// <returns></returns>
        string ResolveAttributeLink(string attributeLink, long[] objectIds, out bool mediaFound);
    }
}
