/*
 * Defines two options whose values are arrays of settings: auto attribute display entries and
 * drawing layers. Each builds on GenericOption, registers a TypeConverter for its array type when
 * constructed, and overrides copying, equality, visitor dispatch and string assignment. Copies are
 * made slot by slot with null slots kept null. An empty string clears every slot in place rather
 * than replacing the array.
 */
using System;
using static GalriVia.FTCircuit;
using ValdeVan.FluidTools.Config.Base.Options;
using ValdeVan.FluidTools.Config.Base.IO;
using System.ComponentModel;
using AttributeDisplaySetting = GalriVia.FTCircuit.AutoAttributeDisplay;
using DrawingLayer = GalriVia.FTCircuit.DrawingLayer;
using DrawingLayerArrayConverter = GalriVia.CircuitStyleArrayConverter;

namespace GalriVia.Options;

/// <summary>
/// Holds one attribute display slot by default; the base constructor receives two separate one-slot
/// arrays.
/// </summary>
public class AutoAttribDisplayOption : GenericOption<AttributeDisplaySetting[]>
{
    /// <summary>
    /// Marks that the option's default is a table of unset slots, i.e. the program's built-in
    /// settings apply where a slot is null. Set by the constructor.
    /// </summary>
    public bool DefaultValueIndicated { get; protected set; }

    public static readonly string KEY = "auto-attrib-display";

    public AutoAttribDisplayOption( string ident )
        : base( ident, new AttributeDisplaySetting[ 1 ], new AttributeDisplaySetting[ 1 ] )
    {
        DefaultValueIndicated = true;
        // Registers the converter for the array type through TypeDescriptor, so code asking
        // TypeDescriptor for a converter of AttributeDisplaySetting[] gets
        // AttributeDisplaySettingArrayConverter. The registration is repeated on every
        // construction.
        TypeDescriptor.AddAttributes( typeof( AttributeDisplaySetting[] ), new TypeConverterAttribute( typeof( AttributeDisplaySettingArrayConverter ) ) );
    }


    protected AutoAttribDisplayOption( AutoAttribDisplayOption copy )
        : base( copy )
    {
    }

    public override IOption CreateCopy()
    {
        return new AutoAttribDisplayOption( this );
    }

    /// <summary>
    /// A null array copies as null; otherwise the array keeps its length, and each non-null slot is
    /// cloned so that edits to the copy do not reach the source.
    /// </summary>
    protected override AttributeDisplaySetting[] CreateCopyOf(AttributeDisplaySetting[]? value)
    {
        if (value == null)
            return null;

        var copy = new AttributeDisplaySetting[ value.Length ];
        for (var index = 0; index < value.Length; ++index)
        {
            if (value[ index ] == null)
                continue;
                
            // Every field of the setting is a value, enum or string, so the member-wise clone
            // is independent of the source.
            copy[ index ] = value[index]!.Clone();
        }
        return copy;
    }

    /// <summary>
    /// Equal only when both are this option type, the arrays are both null or both have the same
    /// length, every slot pair is null together or matches by ordinal AttributeName and
    /// EqualsSettings, and the base comparison agrees. Any exception gives false.
    /// </summary>
    public override bool IsEqualTo( IOption other )
    {
        try
        {
            if (other is not AutoAttribDisplayOption typed)
                return false;
            if( ReferenceEquals( typed, this ) )
                return true;

            if (Value == null && typed.Value != null)
                return false;
            if (Value != null && typed.Value == null)
                return false;
            if (Value != null && Value.Length != typed.Value!.Length)
                return false;

            // at this point we know they're the same length
            if (Value != null)
            {
                for (var index = 0; index < typed.Value!.Length; ++index)
                {
                    if (Value[index] == null && typed.Value[index] != null)
                        return false;
                    if (Value[index] != null && typed.Value[index] == null)
                        return false;
                    if (Value[index] != null)
                    {
                        if (!string.Equals(Value[index].AttributeName, typed.Value[index].AttributeName, System.StringComparison.Ordinal))
                            return false;
                        // Show flag, frame style, user-attribute flag and position.
                        if (!Value[index].EqualsSettings(typed.Value[index]))
                            return false;
                    }
                }
            }

            return base.IsEqualTo( typed );
        }
        catch( Exception )
        {
        }

        return false;
    }
        
    /// <summary>
    /// Visitors that know this option type get the typed Visit; any other visitor falls back to the
    /// base handling.
    /// </summary>
    public override void Accept( IOptionVisitor visitor )
    {
        if (visitor is IAutoAttribDisplayOptionVisitor typedVisitor)
        {
            typedVisitor.Visit( this );
        }
        else
            base.Accept( visitor );
    }

    /// <summary>
    /// A null or empty string clears every slot but keeps the array length and returns true; for
    /// example, a one-slot value becomes a single null. Other strings go to the base class.
    /// </summary>
    public override bool SetNewValue(string? value)
    {
        if( string.IsNullOrEmpty( value ) )
        {
            if (Value != null)
            {
                for (var index = 0; index < Value.Length; ++index)
                {
                    Value[ index ] = null;
                }
            }

            return true;
        }
            
        return base.SetNewValue( value );
    }

    public override string GetOptionType()
    {
        return KEY;
    }
}

/// <summary>
/// Same scheme as the attribute display option, but with 256 layer slots and its own converter.
/// </summary>
public class DrawingLayersOption : GenericOption<DrawingLayer[]>
{
    /// <summary>
    /// Marks that the option's default is a table of unset slots, i.e. the program's built-in
    /// settings apply where a slot is null. Set by the constructor.
    /// </summary>
    public bool DefaultValueIndicated { get; protected set; }

    public static readonly string KEY = "drawing-layers";

    public DrawingLayersOption( string ident )
        : base( ident, new DrawingLayer[ 256 ], new DrawingLayer[ 256 ] )
    {
        DefaultValueIndicated = true;
        // The alias makes CircuitStyleArrayConverter the converter for DrawingLayer[].
        TypeDescriptor.AddAttributes( typeof( DrawingLayer[] ), new TypeConverterAttribute( typeof( DrawingLayerArrayConverter ) ) );
    }

    protected DrawingLayersOption( DrawingLayersOption copy )
        : base( copy )
    {
    }

    public override IOption CreateCopy()
    {
        return new DrawingLayersOption( this );
    }

    protected override DrawingLayer[] CreateCopyOf(DrawingLayer[]? value)
    {
        if (value == null)
            return null;

        var copy = new DrawingLayer[ value.Length ];
        for (var index = 0; index < value.Length; ++index)
        {
            if (value[ index ] == null)
                continue;
                
            // All fields of a layer are values or strings, so the member-wise clone is independent.
            copy[ index ] = value[index].Clone();
        }
        return copy;
    }

    /// <summary>
    /// Compares layers field by field: description ordinally, then line width, line style, color,
    /// visibility and editability, before the base check.
    /// </summary>
    public override bool IsEqualTo( IOption other )
    {
        try
        {
            if (other is not DrawingLayersOption typed)
                return false;
            if( ReferenceEquals( typed, this ) )
                return true;

            if (Value == null && typed.Value != null)
                return false;
            if (Value != null && typed.Value == null)
                return false;
            if (Value != null && Value.Length != typed.Value!.Length)
                return false;

            // at this point we know they're the same length
            if (Value != null)
            {
                for (var index = 0; index < typed.Value!.Length; ++index)
                {
                    if (Value[index] == null && typed.Value[index] != null)
                        return false;
                    if (Value[index] != null && typed.Value[index] == null)
                        return false;
                    if (Value[index] != null)
                    {
                        if (!string.Equals(Value[index].description, typed.Value[index].description, System.StringComparison.Ordinal))
                            return false;
                        if (Value[index].lineWidth != typed.Value[index].lineWidth)
                            return false;
                        if (Value[index].lineStyle != typed.Value[index].lineStyle)
                            return false;
                        // Colors are compared by ARGB value, so a named color and an unnamed one
                        // with the same ARGB count as equal.
                        if (Value[index].color.ToArgb() != typed.Value[index].color.ToArgb())
                            return false;
                        if (Value[index].visible != typed.Value[index].visible)
                            return false;
                        if (Value[index].editable != typed.Value[index].editable)
                            return false;
                    }
                }
            }

            return base.IsEqualTo( typed );
        }
        catch( Exception )
        {
        }

        return false;
    }
        
    public override void Accept( IOptionVisitor visitor )
    {
        if (visitor is IDrawingLayersOptionVisitor typedVisitor)
        {
            typedVisitor.Visit( this );
        }
        else
            base.Accept( visitor );
    }

    /// <summary>
    /// As with the attribute display option, an empty string clears all 256 slots in place.
    /// </summary>
    public override bool SetNewValue(string? value)
    {
        if( string.IsNullOrEmpty( value ) )
        {
            if (Value != null)
            {
                for (var index = 0; index < Value.Length; ++index)
                {
                    Value[ index ] = null;
                }
            }

            return true;
        }
            
        return base.SetNewValue( value );
    }

    public override string GetOptionType()
    {
        return KEY;
    }
}
