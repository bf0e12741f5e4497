using ValdeVan.Common;
using GalriVia.OS;

namespace GalriVia.ListAndTables
{
    /// <summary>
    /// A factory class for generating IReferencesResolver objects.
    /// </summary>
    public abstract class ReferenceWithQuotedTextResolverFactory
    {
        /// <summary>
        /// Generates a new IReferencesResolver object.
        /// </summary>
        /// <param name="project">The clipboard root file - optional, can be null</param>
        /// <param name="circuit">The root circuit - optional, can be null</param>
        /// <returns>An IReferencesResolver object.</returns>
        public static IReferencesResolver CreateReferenceResolver(FTProject project, FTCircuit circuit)
        {
            // '\0' when no project is given, so the resolver treats text as a single token.
            char multiTokenDelimiter = '\0';
            if (project != null)
            {
                multiTokenDelimiter = project.GetLinkDelimiter();
            }

            return new ReferenceWithQuotedTextResolver(new ReferencesResolver(project, circuit), multiTokenDelimiter);
        }
    }
}
