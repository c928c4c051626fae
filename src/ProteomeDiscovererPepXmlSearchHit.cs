/*
 * Adapts the shared pepXML search hit to Proteome Discoverer output by passing the peptide mass,
 * terminus masses and residue modifications read by the base class through the injected validator
 * before they are exposed.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using MsmsImportExport;

namespace ProteomeDiscovererPepXml
{
    public class ProteomeDiscovererPepXmlSearchHit : PepXmlSearchHit
    {
        /// <summary>
        /// Handed to the base constructor as the score names this hit accepts.
        /// </summary>
        private static readonly string[] supportedScoreNames = { "ions score", "ionscore", "xcorr" };

        private readonly IValidatePepXmlFiles valueValidator;

        public ProteomeDiscovererPepXmlSearchHit(XElement searchHitElement, PepXmlModificationTable modificationTable, IValidatePepXmlFiles valueValidator)
            :base (searchHitElement, supportedScoreNames, modificationTable)
        {
            this.valueValidator = valueValidator;
        }

        public override double PeptideMass
        {
            get
            {
                // Evaluated on every read and not cached; the result is whatever the validator
                // returns from the base mass, the sequence and the modifications.
                return valueValidator.ValidateNeutralMass(Sequence, Modifications, base.PeptideMass);
            }
        }

        protected override bool TryGetModifiedNTerminusMass(XElement modificationInfoElement, out double modifiedNTerminusMass)
        {
            bool success = base.TryGetModifiedNTerminusMass(modificationInfoElement, out modifiedNTerminusMass);
            // When the base finds no N-terminal mass the validator is skipped and the out value
            // stays as the base left it.
            if (!success) return false;
            modifiedNTerminusMass = valueValidator.ValidateModifiedTerminusMass(AminoAcidMass.Terminus.N, modifiedNTerminusMass);
            return true;
        }

        protected override bool TryGetModifiedCTerminusMass(XElement modificationInfoElement, out double modifiedCTerminusMass)
        {
            bool success = base.TryGetModifiedCTerminusMass(modificationInfoElement, out modifiedCTerminusMass);
            if (!success) return false;
            // Same pattern as the N terminus, tagged with the C terminus so the validator gets the
            // terminus along with the mass.
            modifiedCTerminusMass = valueValidator.ValidateModifiedTerminusMass(AminoAcidMass.Terminus.C, modifiedCTerminusMass);
            return true;
        }

        protected override IEnumerable<PeptideModificationWithMass> InterpretAminoAcidModifications(IEnumerable<RawPepXmlAminoAcidModification> modificationsFromPepXml)
        {
            return valueValidator.ValidateAminoAcidModifications(Sequence, modificationsFromPepXml, ModificationTable);
        }
    }
}
