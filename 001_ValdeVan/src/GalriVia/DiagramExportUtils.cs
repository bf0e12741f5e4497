using ValdeVan.FluidTools.FlexList.Base;
using GalriVia;
using GalriVia.DocExporters;
using GalriVia.Options;
using System.Windows.Forms;
using XMLInOut;
using GalriVia.ListAndTables;

namespace GalriVia
{
}
