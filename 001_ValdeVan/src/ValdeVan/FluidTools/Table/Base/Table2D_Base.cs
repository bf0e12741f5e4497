using System;
using System.Xml;
using System.Windows.Forms;

namespace ValdeVan.FluidTools.Table.Base
{
	#region "Enums"

	internal interface IVisitableByTableVisitor
	{
		void Accept( ITableVisitor visitor );
	}

	/// <summary>
	/// Values 0 to 3 run clockwise starting from Left.
	/// </summary>
	public enum Side : int
	{
		Left = 0,
		Top = 1,
		Right = 2,
		Bottom = 3
	}

	/// <summary>
	/// The border side a border command changes; None where no side applies.
	/// </summary>
	public enum RightSide : int
	{
		None = -1,
		Left = 0,
		Top = 1,
		Right = 2,
		Bottom = 3
	}

	/// <summary>
	/// Bit flags that can be combined, for example Left|Right = 5, all four outer sides = 15, and
	/// all six borders = 63.
	/// </summary>
	[Flags]
	public enum Borders : int
	{
		Left = 1,
		Top = 2,
		Right = 4,
		Bottom = 8,
		InnerVertical = 16,
		InnerHorizontal = 32
	}

	/// <summary>
	/// Success is zero. Any non-zero value names why the operation was refused.
	/// </summary>
	public enum SubTableInsertionResult : int
	{
		Success = 0,
		InvalidArguments = 1,
		InvalidInsertionPosition = 2,
		NotEnoughSpaceAtTarget = 3,
		NotPossibleWithMergedCells = 4
	}

	#endregion

	#region "Interfaces"

	/// <summary>
	/// Interface for an object which events are forwarded to behavior objects.
	/// </summary>
	public interface ICellDrawnEventSource
	{
		event EventHandler<CellDrawnEventArgs> CellDrawn;
	}

	/// <summary>
	/// Interface for a commadn object for execute/undo/redo functionality.
	/// </summary>
	public interface ICommand
	{
		bool Execute();
		void Undo();
	}

	/// <summary>
	/// Interface for a commadn object for execute/undo/redo functionality with undo support.
	/// Only commands that implement this interface are recorded for undo.
	/// </summary>
	public interface IUndoCommand : ICommand
	{
	}

	/// <summary>
	/// Interface provider for command processing utilities (eg execute/undo/redo functionality).
	/// </summary>
	public interface ICommandManager
	{
		event EventHandler CommandExecuted;

		void ExecuteCommand( ICommand command );
		void Undo();
		void Redo();
		bool CanUndo();
		bool CanRedo();
	}

	/// <summary>
	/// Interface for a table row.
	/// </summary>
	public interface IRowProperties
	{
		#region "Properties"
		/// <summary>
		/// The owner table is also passed to Create, so a new row is tied to its table from the
		/// start.
		/// </summary>
		Table2D OwnerTable { get; set; }

		bool Visible { get; set; }
		double Height { get; set; }

		CellStyle CellStyle { get; set; }
		#endregion

		#region "Methods"
		IRowProperties Create( Table2D ownerTable );
		IRowProperties CreateCopy();
		bool Save( XmlNode rowNode );
		bool Load( XmlNode rowNode );

		CellStyle GetEffectiveCellStyle();
		bool HasCellStyle( string name );

		bool IsEqualTo( IRowProperties rowProp );
		#endregion
	}

	/// <summary>
	/// Interface for a visitor of the objects of a table.
	/// </summary>
	public interface ITableVisitor
	{
		void Visit( Table2D table );
		void Visit( SubCell subCell );
		void Visit( TextCell textCell );
	}

	#endregion
}
