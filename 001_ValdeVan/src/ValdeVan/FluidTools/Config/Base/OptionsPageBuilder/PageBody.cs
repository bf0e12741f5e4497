/*
 * A Group that writes itself as a "page-body" element instead of "group".
 */
namespace ValdeVan.FluidTools.Config.Base.OptionsPageBuilder
{
    public class PageBody : Group
    {
        public PageBody(string text, string style) : base("page-body", text, style)
        {
        }

        public PageBody() : this(null, null)
        {
        }
    }
}
