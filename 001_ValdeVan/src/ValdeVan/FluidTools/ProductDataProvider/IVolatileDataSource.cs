using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ValdeVan.FluidTools.ProductDataProvider
{
	/// <summary>
	/// Interface for a datasource, that allows to query for products.
	/// </summary>
	public interface IQueryableDataSource
	{
		/// <summary>
		/// Searches the datasource for the given value. If the backgroundWorker is not null the operation can be cancelled
		/// by the user. Therefore while processing this query the implementing method has to check for backgroundWorker.CancellationPending. 
		/// </summary>
		ProductList[] Query( Control parent, BackgroundWorker backgroundWorker );
	}

	/// <summary>
	/// Interface for a datasource which member can be queried.
	/// </summary>
	public interface IVolatileDataSource : IQueryableDataSource
	{
		/// <summary>
		/// Property that determines at which date member begin
		/// </summary>
		DateTime ValidFrom { get; set; }

		/// <summary>
		/// Property that a date that determines at which date members expire
		/// </summary>
		DateTime ValidUntil { get; set; }

		/// <summary>
		/// Property that determines the last date the data source for this stuff was queried.
		/// </summary>
		string LastQueryDate { get; set; }

		/// <summary>
		/// Property represents the last account for which the activities where queried
		/// </summary>
		string LastAccount { get; set; }
	}
}
