namespace ValdeVan.FluidTools.Plm.Base
{
	/// <summary>
	/// A PLM interface that PlmSettings hands its active mapping to (PlmXmlFileInterface: the PLM XML file).
	/// </summary>
	public interface IPlmInterface
	{
		bool PerformUpdate (PlmSettings plmSettings, bool updateProject, string jobNumber);
	}
}
