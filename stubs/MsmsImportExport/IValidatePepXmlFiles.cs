// Stand-in for the host application's import library, which cannot be had.
using System.Collections.Generic;

namespace MsmsImportExport
{
    /// <summary>
    /// Corrects the masses and modifications of a search hit as its producer wrote them.
    /// </summary>
    public interface IValidatePepXmlFiles
    {
        double ValidateNeutralMass(string peptideSequence, IEnumerable<PeptideModificationWithMass> modifications, double neutralMassFromPepXml);

        double ValidateModifiedTerminusMass(AminoAcidMass.Terminus terminus, double massFromPepXml);

        IEnumerable<PeptideModificationWithMass> ValidateAminoAcidModifications(string peptideSequence, IEnumerable<RawPepXmlAminoAcidModification> modificationsFromPepXml, PepXmlModificationTable modificationTable);
    }
}
