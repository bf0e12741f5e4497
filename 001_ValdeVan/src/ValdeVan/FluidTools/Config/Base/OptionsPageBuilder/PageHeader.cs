/*
 * A Group that writes itself as a "page-header" element instead of "group".
 */
namespace ValdeVan.FluidTools.Config.Base.OptionsPageBuilder
{
    public class PageHeader : Group
    {
        public PageHeader(string text, string style) : base("page-header", text, style)
        {
        }

        public PageHeader() : this(null, null)
        {
        }
    }
}
