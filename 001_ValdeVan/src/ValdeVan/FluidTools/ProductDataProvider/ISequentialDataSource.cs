using System.Windows.Forms;

namespace ValdeVan.FluidTools.ProductDataProvider
{
	/// <summary>
	/// Interface for a datasource, that allows to access it in a sequential manner. The query can return a number of products 
	/// of that datasource where their type depends on the concrete implementation (eg. component library or catalogue central server)
	/// </summary>
	public interface ISequentialDataSource : IVolatileDataSource
	{
		/// <summary>
		/// Is called before you intend to access the datasource. This can be used to initialize stuff.
		/// If connect succeeds (returns true) the datasource should be ready to query products.
		/// The current status of what is done oder which things lack can be seen by looking at the 
		/// Status.
		/// If the connect fails, set the Status property to a text that describes the reason.
		/// </summary>
		bool IsConnected { get; set; }

		/// <summary>
		/// Sets a text that describes the current status of whether it is ready to search products adn it can be used in the user interface.
		/// For the server connection it also contains the server name when connected and if authentication is needed.
		/// E.g:
		/// "Server: http://www.test.de/Service/ - login needed"
		/// "Server: http://www.test.de/Service/ - connected, not logged in"
		/// "Server: http://www.test.de/Service/ - connected, login date: 08.12.2006, GŸltig bis: 07.12.2007
		/// </summary>
		string Status { get; }

		/// <summary>
		/// Is called when the logout button is pressed. This should be used to clean up the data source (eg logout client connection)
		/// </summary>
		void Logout();
	}
}
