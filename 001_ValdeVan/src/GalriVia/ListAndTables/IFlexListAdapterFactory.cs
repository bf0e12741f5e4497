/*
 * Builds IFlexListObject adapters over a project or a circuit. Some overloads also take the
 * related circuit or parent project and a string-keyed catalog of DkiDbStruct lists.
 */
using ValdeVan.FluidTools.FlexList.Base;
using System.Collections.Generic;
using static GalriVia.XMLInOut;

namespace GalriVia.ListAndTables
{
    public interface IFlexListAdapterFactory
    {
        IFlexListObject CreateProjectAdapter(FTProject project, FTCircuit circuit, Dictionary<string, List<DkiDbStruct>> zalleviaCatalog);
        IFlexListObject CreateProjectAdapter(FTProject project);
        IFlexListObject CreateCircuitAdapter(FTCircuit circuit, FTProject parentProject, Dictionary<string, List<DkiDbStruct>> zalleviaCatalog);
        IFlexListObject CreateCircuitAdapter(FTCircuit circuit);
    }
}
