using System;
using GalriVia;
using FTParameter = GalriVia.FTKB.KBClass.FTParameter;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog
{
    /// <summary>
    /// An option of the properties dialog that stands for a parameter of a component.
    /// </summary>
    public interface IFTParameterOption
    {
        FTParameter Parameter { get; }
        FTComponent ParentComponent { get; }
    }
}
