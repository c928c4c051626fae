using System.IO;

namespace ProteomeDiscovererPepXml
{
	/// <summary>
	/// Provides access to the file in which a PepXml is stored.
	/// </summary>
	public interface IPepXmlFileInfo
	{
		/// <summary>
		/// Opens the PepXml for reading.
		/// </summary>
		/// <returns>The PepXml.</returns>
		Stream OpenForReading();

		/// <summary>
		/// Gets the name of the PepXml, for use in error messages.
		/// </summary>
		string Name { get; }
	}
}
