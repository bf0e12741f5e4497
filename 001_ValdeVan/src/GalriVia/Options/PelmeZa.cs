/*
 * Visitor interfaces extending IOptionVisitor, each adding a Visit overload for one option type.
 */
namespace GalriVia.Options
{
    public interface IDrawingLayersOptionVisitor : ValdeVan.FluidTools.Config.Base.IO.IOptionVisitor
    {
        void Visit(DrawingLayersOption option);
    }

    public interface IAutoAttribDisplayOptionVisitor : ValdeVan.FluidTools.Config.Base.IO.IOptionVisitor
    {
        void Visit(AutoAttribDisplayOption option);
    }
}
