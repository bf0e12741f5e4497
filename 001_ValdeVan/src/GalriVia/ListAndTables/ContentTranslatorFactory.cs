using System;

using ValdeVan.Common;

namespace GalriVia.ListAndTables
{
    /// <summary>
    /// A factory class for generating content translators suitable for translation of
    /// content providers in FluidTools context depending on the specified project/circuit.
    /// </summary>
    public abstract class ContentTranslatorFactory
    {
        /// <summary>
        /// Retrieves a content translator for a given project.
        /// </summary>
        /// <param name="project">The FluidTools project hosting the project content provider.</param>
        /// <returns>A content translator object.</returns>
        public static IContentTranslator GetTranslator(FTProject project)
        {
            // '\0' when there is no project; input normally has no '\0', so the whole text is
            // translated as one token.
            char tokenDelimiter = '\0';
            if (project != null)
            {
                tokenDelimiter = project.GetLinkDelimiter();
            }

            return new MultiTokenContentTranslator(new ProjectContentTranslator(project), tokenDelimiter);
        }

        /// <summary>
        /// Retrieves a content translator for a given circuit and its parent project.
        /// </summary>
        /// <param name="circuit">The FluidTools circuit hosting the content provider.</param>
        /// <param name="parentProject">The FluidTools project which is the parent of the circuit.</param>
        /// <returns>A content translator object.</returns>
        public static IContentTranslator GetTranslator(FTCircuit circuit, FTProject parentProject)
        {
            char tokenDelimiter = '\0';
            if (parentProject != null)
            {
                tokenDelimiter = parentProject.GetLinkDelimiter();
            }

            // The circuit translator is created even when parentProject is null; the delimiter
            // then stays '\0'.
            return new MultiTokenContentTranslator(new CircuitContentTranslator(circuit, parentProject), tokenDelimiter);
        }

        /// <summary>
        /// Retrieves a content translator for a given circuit that is not part of a project.
        /// </summary>
        /// <param name="standaloneCircuit">A standalone (not a project part) FluidTools circuit hosting the content provider.</param>
        /// <returns>A content translator object.</returns>
        public static IContentTranslator GetTranslator(FTCircuit standaloneCircuit)
        {
            return new MultiTokenContentTranslator(new CircuitContentTranslator(standaloneCircuit, null), '\0');
        }

        /// <summary>
        /// Retrieves a content translator for a project or circuit root object and an optional circuit ID.
        /// </summary>
        /// <param name="rootObject">The project or circuit hosting the content provider.</param>
        /// <param name="circuitID">The ID of a circuit within the project; values below 1 select the project itself.</param>
        /// <returns>A content translator object.</returns>
        public static IContentTranslator GetTranslator(object rootObject, long circuitID)
        {
            // Never returns null: a null root, a root that is neither project nor circuit, or any
            // exception gives EmptyContentTranslator.Instance.
            IContentTranslator translator = null;
            try
            {
                if (rootObject == null)
                {
                    translator = EmptyContentTranslator.Instance;
                    return translator;
                }

                FTProject project = rootObject as FTProject;
                if (project != null)
                {
                    // circuitID values below 1 skip the search and select the project itself.
                    if (circuitID > 0)
                    {
                        // The first circuit with a matching ID at any level wins; when none
                        // matches, the project translator is used.
                        foreach (FTCircuit circ in project.GetAllCircuits())
                        {
                            if (circ.ID == circuitID)
                            {
                                translator = GetTranslator(circ, project);
                                return translator;
                            }
                        }
                    }

                    translator = GetTranslator(project);
                    return translator;
                }

                FTCircuit circuit = rootObject as FTCircuit;
                if (circuit != null)
                {
                    translator = GetTranslator(circuit);
                    return translator;
                }
            }
            catch (Exception)
            {
            }

            return EmptyContentTranslator.Instance;
        }
    }
}
