/*
 * Declares how options are loaded and saved, and a visitor hierarchy over option types. A reader
 * fills an existing OptionsCollection, and a writer takes any sequence of IOption. Both carry an
 * AppName. Every visitor interface here derives from IGenericOptionVisitor, either directly or
 * through IConstrainedGenericOptionVisitor. An implementer of a specialised visitor must therefore
 * also provide the generic Visit overloads it inherits.
 */
using System;
using System.Collections.Generic;
using ValdeVan.FluidTools.Config.Base.Options;
using ValdeVan.FluidTools.Config.Base.Templates;

namespace ValdeVan.FluidTools.Config.Base.IO
{
	public interface IOptionsReader
	{
		string AppName { get; set; }
		/// <summary>
		/// Fills the collection the caller passes in rather than returning a new one, so the caller
		/// keeps ownership of it.
		/// </summary>
		bool LoadValuesInto( OptionsCollection options );
	}

	public interface IOptionsWriter
	{
		string AppName { get; set; }
		/// <summary>
		/// Set by OptionsCollection.SaveValues; the collection itself leaves out the options
		/// that hold their default.
		/// </summary>
		bool SaveOnlyOptionsWithoutDefaultValue { get; set; }
		/// <summary>
		/// Accepts any IEnumerable of options, not only an OptionsCollection, so a caller can pass
		/// a filtered subset.
		/// </summary>
		bool SaveValuesFrom( IEnumerable<IOption> options );
	}

	#region definition of visitors for visited classes derived from IOption (some of them contribute to generic definitions)

	#region definition of basic visitors

	public interface IGenericOptionVisitor : IOptionVisitor
	{
		/// <summary>
		/// Catch-all overload for any GenericOption&lt;T&gt;. Every visitor below inherits it next
		/// to its own specific overload.
		/// </summary>
		void Visit<T>( GenericOption<T> option );
	}

	public interface IConstrainedGenericOptionVisitor : IGenericOptionVisitor
	{
		/// <summary>
		/// The IComparable&lt;T&gt; constraint limits this overload to option types whose values
		/// can be compared with each other.
		/// </summary>
		void Visit<T>( ConstrainedGenericOption<T> option ) where T : IComparable<T>;
	}

	#endregion

	#region definition of visitors for classes specialized on generic options

	/// <summary>
	/// The integer, double and measure visitors build on the constrained visitor, so implementers
	/// supply both generic overloads as well as this one.
	/// </summary>
	public interface IIntegerOptionVisitor : IConstrainedGenericOptionVisitor
	{
		void Visit( IntegerOption option );
	}

	public interface IDoubleOptionVisitor : IConstrainedGenericOptionVisitor
	{
		void Visit( DoubleOption option );
	}

	public interface IMeasureOptionVisitor : IConstrainedGenericOptionVisitor
	{
		void Visit( MeasureOption option );
	}

	#endregion

	#region definition of visitors for classes specialized on basic framework types

	/// <summary>
	/// The point, size, rectangle, state-list and collection visitors inherit only the
	/// unconstrained generic Visit.
	/// </summary>
	public interface IPointOptionVisitor : IGenericOptionVisitor
	{
		void Visit( PointOption option );
	}

	public interface ISizeOptionVisitor : IGenericOptionVisitor
	{
		void Visit( SizeOption option );
	}

	public interface IRectangleOptionVisitor : IGenericOptionVisitor
	{
		void Visit( RectangleOption option );
	}

	#endregion

	#region definition of visitors for classes that encapsulate complex structures

	public interface IWindowStateListOptionVisitor : IGenericOptionVisitor
	{
		void Visit( WindowStateListOption option );
	}

	public interface IComponentLibraryStateListOptionVisitor : IGenericOptionVisitor
	{
		void Visit( ComponentLibraryStateListOption option );
	}

	public interface IDatabaseStateListOptionVisitor : IGenericOptionVisitor
	{
		void Visit( DatabaseStateListOption option );
	}

	public interface ITranslationTableStateListOptionVisitor : IGenericOptionVisitor
	{
		void Visit( TranslationTableStateListOption option );
	}

	#endregion

	#region definition of visitors for classes that encapsulate collections

	public interface IStringDictionaryOptionVisitor : IGenericOptionVisitor
	{
		void Visit( StringDictionaryOption option );
	}

	public interface IPathOptionVisitor : IGenericOptionVisitor
	{
		void Visit( PathOption option );
	}

	public interface ITemplateTreeOptionVisitor : IGenericOptionVisitor
	{
		void Visit( TemplateTreeOption option );
	}
	#endregion

	#endregion
}
