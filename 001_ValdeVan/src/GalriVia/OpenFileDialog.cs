using GalriVia.Controls;
using GalriVia.OS;
using System.Windows.Forms;

namespace GalriVia
{
}
