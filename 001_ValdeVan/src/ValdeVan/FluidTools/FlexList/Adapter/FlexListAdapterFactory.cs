/*
 * Implements GalriVia's IFlexListAdapterFactory by building project or circuit adapters, each with
 * its own new EvaluationCache, so no two adapters share cached lookups. The explicit interface
 * members forward to the public overloads, and the short overloads pass null for the missing
 * arguments.
 */
using System.Collections.Generic;

using static GalriVia.XMLInOut;
using ValdeVan.FluidTools.FlexList.Base;
using GalriVia;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
    public class FlexListAdapterFactory : GalriVia.ListAndTables.IFlexListAdapterFactory
    {

        /// <summary>
        /// Only project adapters get a reference circuit; it is stored on the cache rather than
        /// passed to the adapter.
        /// </summary>
        public IFlexListObject CreateProjectAdapter(FTProject project, FTCircuit referenceCircuit, Dictionary<string, List<DkiDbStruct>> zalleviaCatalog)
        {
            EvaluationCache c = new EvaluationCache(zalleviaCatalog)
            {
                ReferenceCircuit = referenceCircuit
            };

            return new FTProjectToFlexListAdapter(project, c);
        }

        /// <summary>
        /// With a null catalog, catalog attribute lookups through this adapter return null.
        /// </summary>
        public IFlexListObject CreateProjectAdapter(FTProject project)
        {
            return CreateProjectAdapter(project, null, null);
        }

        public IFlexListObject CreateCircuitAdapter(FTCircuit circuit, FTProject parentProject, Dictionary<string, List<DkiDbStruct>> zalleviaCatalog)
        {
            // ReferenceCircuit stays null here, and the adapter constructor takes the parent
            // project before the circuit.
            EvaluationCache c = new EvaluationCache(zalleviaCatalog);

            return new FTCircuitToFlexListAdapter(parentProject, circuit, c);
        }

        public IFlexListObject CreateCircuitAdapter(FTCircuit circuit)
        {
            return CreateCircuitAdapter(circuit, null, null);
        }

        /// <summary>
        /// The explicit interface implementations forward to the public methods, so behaviour is
        /// the same whether the factory is called through the interface or the class.
        /// </summary>
        IFlexListObject GalriVia.ListAndTables.IFlexListAdapterFactory.CreateProjectAdapter(FTProject project, FTCircuit circuit, Dictionary<string, List<DkiDbStruct>> zalleviaCatalog)
        {
            return CreateProjectAdapter(project, circuit, zalleviaCatalog);
        }

        IFlexListObject GalriVia.ListAndTables.IFlexListAdapterFactory.CreateProjectAdapter(FTProject project)
        {
            return CreateProjectAdapter(project);
        }

        IFlexListObject GalriVia.ListAndTables.IFlexListAdapterFactory.CreateCircuitAdapter(FTCircuit circuit, FTProject parentProject, Dictionary<string, List<DkiDbStruct>> zalleviaCatalog)
        {
            return CreateCircuitAdapter(circuit, parentProject, zalleviaCatalog);
        }

        IFlexListObject GalriVia.ListAndTables.IFlexListAdapterFactory.CreateCircuitAdapter(FTCircuit circuit)
        {
            return CreateCircuitAdapter(circuit);
        }
    }
}
