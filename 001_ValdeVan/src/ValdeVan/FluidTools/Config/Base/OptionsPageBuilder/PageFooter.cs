/*
 * A Group that writes itself as a "page-footer" element instead of "group".
 */
namespace ValdeVan.FluidTools.Config.Base.OptionsPageBuilder
{
    public class PageFooter : Group
    {
        public PageFooter(string text, string style) : base("page-footer", text, style)
        {
        }

        public PageFooter() : this(null, null)
        {
        }
    }
}
