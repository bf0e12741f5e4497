using ValdeVan.Common;

namespace GalriVia.ListAndTables
{
    /// <summary>
    /// The factory of reference resolvers (ReferenceWithQuotedTextResolverFactory) under the name the table dialogs use.
    /// </summary>
    public abstract class ReferenceResolverFactory : ReferenceWithQuotedTextResolverFactory
    {
        public static IReferencesResolver GetReferenceResolver(FTProject project, FTCircuit circuit)
        {
            return CreateReferenceResolver(project, circuit);
        }
    }
}
