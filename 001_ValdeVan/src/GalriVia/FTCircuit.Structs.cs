/*
 * Nested value types of FTCircuit: JoinedConnection pairs two FTConnector values with an FTLine,
 * and CircuitSnapshot gathers components, project, scale, naming, flag and timestamp fields
 * together with a valid flag.
 */
namespace GalriVia
{
	public partial class FTCircuit
	{
		public struct JoinedConnection
		{
			public FTConnector con1;
			public FTConnector con2;
			public FTLine line;
		}

		private partial struct CircuitSnapshot
		{
			public bool valid;
			public ComponentList<FTComponent> Components;
			public FTProject project;
			public double scale;
			public string name;
			public string file_name;
			public string comment;
			public bool locked;
			public bool hidden;
			public bool modified;
			public long timestamp;
			public long file_timestamp;
			public string version;
			public bool imported;
			public bool printable;
		}
	}
}
