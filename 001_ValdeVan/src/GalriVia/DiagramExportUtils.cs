using ValdeVan.FluidTools.FlexList.Base;
using GalriVia;
using GalriVia.DocExporters;
using GalriVia.Options;
using System.Windows.Forms;
using static GalriVia.XMLInOut;
using GalriVia.ListAndTables;

namespace GalriVia
{
}
