using MsmsImportExport;
using System.Collections.Generic;

namespace ProteomeDiscovererPepXml
{
	/// <summary>
	///     Parses modifications
	/// </summary>
	public interface IParseIndividualModificationParameters
	{
		/// <summary>
		/// Tells from a parameter name which parse method, if any, should handle its value.
		/// </summary>
		ModificationParameterType GetModificationParameterType(string parameterName);

		/// <summary>
		/// Fills both lists from one parameter that holds all modifications.
		/// </summary>
		void ParseModificationsSummaryParameter(string parameterValue, IList<AminoAcidModificationDefinition> aminoAcidModifications, IList<TerminalModificationDefinition> terminalModifications);

		AminoAcidModificationDefinition ParseAminoAcidModificationParameter(string parameterValue);

		TerminalModificationDefinition ParseTerminalModificationParameter(string parameterValue);

		/// <summary>
		/// The mass type (Monoisotopic or Average) that we should assume when reporting the masses of the modifications.
		/// </summary>
		AminoAcidMass.MassType ModificationMassType { get; }
	}
}
