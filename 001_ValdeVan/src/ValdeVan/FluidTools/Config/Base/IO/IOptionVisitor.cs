namespace ValdeVan.FluidTools.Config.Base.IO
{
	/// <summary>
	/// What every option accepts (IVisitable.Accept). An option hands itself to the most specific
	/// visitor interface the visitor implements and falls back to its base type otherwise.
	/// </summary>
	public interface IOptionVisitor
	{
	}

	/// <summary>
	/// A visitor with its own handling of options of type TOption.
	/// </summary>
	public interface IOptionVisitor<in TOption> : IOptionVisitor
	{
		void Visit( TOption option );
	}

	/// <summary>
	/// Marks a visitor that stores options of type TOption through their text, i.e. by the
	/// generic visit, with no handling of its own.
	/// </summary>
	public interface IStringOptionVisitor<TOption> : IGenericOptionVisitor
	{
	}

	/// <summary>
	/// A settings reader that reads generic and constrained options from their stored text.
	/// </summary>
	public interface IOptionTypeVisitor : ISettingsReader, IConstrainedGenericOptionVisitor
	{
	}

	/// <summary>
	/// A settings writer that writes generic and constrained options as text, integers as
	/// numbers and paths in their variable form.
	/// </summary>
	public interface IOptionTypeWriterVisitor : ISettingsWriter, IIntegerOptionVisitor, IPathOptionVisitor
	{
	}
}
