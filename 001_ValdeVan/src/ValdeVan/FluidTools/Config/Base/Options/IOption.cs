using ValdeVan.FluidTools.Config.Base.IO;
using System.Xml;

namespace ValdeVan.FluidTools.Config.Base.Options
{
	/// <summary>
	/// Interface for a visitable class.
	/// </summary>
	public interface IVisitable
	{
		void Accept( IOptionVisitor visitor );
	}

	/// <summary>
	/// Interface that describes an option.
	/// </summary>
	public interface IOption : IVisitable
	{
		#region "Properties"
		/// <summary>
		/// Ident has no setter, so an option's identity cannot be changed through this interface.
		/// </summary>
		string Ident { get; }
		bool Modified { get; set; }
		bool Visible { get; set; }
		bool Indeterminate { get; set; }
		bool CanHaveRange { get; }
		/// <summary>
		/// Set for the options the product's option dialog offers (OptionsCollection.LoadProductformation).
		/// </summary>
		bool Saveable { get; set; }
		#endregion


		#region "Methods"
		IOption CreateCopy();
		bool IsEqualTo( IOption other );
		void LoadDefinition( XmlNode xmlNode );
		void LoadValue( XmlNode xmlNode );
		void LoadDefaultValue( XmlNode xmlNode );
		bool SetNewValue( string newValue );
		string GetValue();
		string GetValue( string detail );
		string GetDefaultValue();
		string GetDefaultValue( string detail );
		bool IsDefault();
		void Reset();
		string GetDescription();
		string GetOptionType();
		string GetDefaultValueAsString( string detail );
		void SetProductSpecificDefaultValue( XmlNode xmlNode );
		#endregion
	}
}
