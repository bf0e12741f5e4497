using System.Collections.Generic;

using static GalriVia.XMLInOut;
using ValdeVan.FluidTools.FlexList.Base;
using GalriVia;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
    public class FlexListAdapterFactory : GalriVia.ListAndTables.IFlexListAdapterFactory
    {

        /// <summary>
        /// The reference circuit is set on the cache only on this project path; the circuit path
        /// leaves it null.
        /// </summary>
        public IFlexListObject CreateFrom(FTProject project, FTCircuit referenceCircuit, Dictionary<string, List<DkiDbStruct>> zalleviaCatalog)
        {
            EvaluationCache c = new EvaluationCache(zalleviaCatalog)
            {
                ReferenceCircuit = referenceCircuit,
                Hierarchy = GalriVia.ListAndTables.TemplatePdfReportInput.BuildHierarchy(project, referenceCircuit)
            };

            // A new cache is made per adapter, so cached connectors and lines are never shared
            // between adapters.
            return new FTProjectToFlexListAdapter(project, c);
        }

        public IFlexListObject CreateFrom(FTProject project)
        {
            // Without a catalog, catalog lookups through this cache return null.
            return CreateFrom(project, null, null);
        }

        public IFlexListObject CreateFrom(FTCircuit circuit, FTProject parentProject, Dictionary<string, List<DkiDbStruct>> zalleviaCatalog)
        {
            EvaluationCache c = new EvaluationCache(zalleviaCatalog)
            {
                Hierarchy = GalriVia.ListAndTables.TemplatePdfReportInput.BuildHierarchy(parentProject, circuit)
            };

            return new FTCircuitToFlexListAdapter(parentProject, circuit, c);
        }

        public IFlexListObject CreateFrom(FTCircuit circuit)
        {
            return CreateFrom(circuit, null, null);
        }

        IFlexListObject GalriVia.ListAndTables.IFlexListAdapterFactory.CreateProjectAdapter(FTProject project, FTCircuit circuit, Dictionary<string, List<DkiDbStruct>> zalleviaCatalog)
        {
            return CreateFrom(project, circuit, zalleviaCatalog);
        }

        IFlexListObject GalriVia.ListAndTables.IFlexListAdapterFactory.CreateProjectAdapter(FTProject project)
        {
            return CreateFrom(project);
        }

        IFlexListObject GalriVia.ListAndTables.IFlexListAdapterFactory.CreateCircuitAdapter(FTCircuit circuit, FTProject parentProject, Dictionary<string, List<DkiDbStruct>> zalleviaCatalog)
        {
            return CreateFrom(circuit, parentProject, zalleviaCatalog);
        }

        IFlexListObject GalriVia.ListAndTables.IFlexListAdapterFactory.CreateCircuitAdapter(FTCircuit circuit)
        {
            return CreateFrom(circuit);
        }
    }
}
