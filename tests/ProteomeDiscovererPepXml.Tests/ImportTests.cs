/*
 * Exercises the pepXML import end to end: each test writes a pepXML file, and by default its MGF,
 * through PepXmlFiles, reads it back as version 1.4 or 2.0 and checks the hits' titles, scores,
 * modification names with positions and neutral masses. The statically imported Parameter, Hit and
 * Modifications build the XML pieces, and Modifications takes positions in pepXML's 1-based
 * numbering. Other tests cover rejected input, multi-file imports with progress and cancellation,
 * and the ModificationsText summary. xUnit builds a new instance for each test, so each test gets
 * its own files, released by Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

using MsmsImportExport;
using Xunit;

using static ProteomeDiscovererPepXml.Tests.PepXmlFiles;

namespace ProteomeDiscovererPepXml.Tests
{
    public sealed class ImportTests : IDisposable
    {
        /// <summary>
        /// Version 1.4 writes a modification parameter as readable text of name, delta mass and
        /// residues. Reading it as 2.0 must fail with a message naming v1.4.
        /// </summary>
        private const string humanReadableOxidation = "Oxidation / +15.995 Da (M)";
        /// <summary>
        /// The 2.0 form of a modification is a Modification element carried as text. The "&amp;lt;"
        /// keeps it from being parsed as markup once Parameter places it in the XML.
        /// </summary>
        private const string oxidationElement = "&lt;Modification Version='2' Name='Oxidation' DeltaAverageMass='15.9994' AminoAcids='M'/>";
        /// <summary>
        /// A static modification of X plus variable oxidation, shared by the ambiguity tests so
        /// their masses are read against the same table.
        /// </summary>
        private static readonly string ambiguityParameters = Parameter("Static_1", "MascotXValue / +111.05 Da (X)") + Parameter("DynModification_1", humanReadableOxidation);

        private readonly PepXmlFiles files = new PepXmlFiles();

        public void Dispose()
        {
            files.Dispose();
        }

        /// <summary>
        /// Joins the modifications as name@position in the order the reader returns them. Positions
        /// are zero-based, with -1 for the N terminus and the sequence length for the C terminus,
        /// so AMK with both terminal modifications gives Acetyl@-1 and Amidated@3.
        /// </summary>
        private static string Names(PeptideSearchHit hit)
        {
            return String.Join(" ", hit.Modifications.Select(modification => modification.Name + "@" + modification.Position));
        }

        /// <summary>
        /// pepXML positions 2 and 3 of ACMK are C and M, which the reader reports at zero-based 1
        /// and 2. The N-terminal mass comes after them as Acetyl@-1. The expected neutral mass sums
        /// to 566.219235 and is compared to 4 decimal places.
        /// </summary>
        [Fact]
        public void ImportsVersion1_4MascotFile()
        {
            var path = files.Write("run", "Mascot",
                Parameter("DynModification_1", humanReadableOxidation) + Parameter("DynTerminalModification_1", "Acetyl / +42.011 Da (Any N-Terminus)")
                + Parameter("Static_1", "Carbamidomethyl / +57.021 Da (C)"),
                Hit("ACMK", "ionscore", Modifications("mod_nterm_mass='42.011'", 2, 160.0302, 3, 147.0354)));

            var hit = Assert.Single(files.Read(ProteomeDiscovererVersion.OnePointFour, path));

            Assert.Equal(new[] { "run.mgf" }, files.AskedFor);
            Assert.Equal("v1.4 spectrum", hit.Title);
            Assert.Equal(45.2, hit.Score);
            Assert.Equal("Carbamidomethyl@1 Oxidation@2 Acetyl@-1", Names(hit));
            // H + acetyl, A, carbamidomethyl C, oxidised M, K, OH: the file's 1000.5 is not taken.
            Assert.Equal(43.018825 + 71.03711 + 160.0302 + 147.0354 + 128.09496 + 17.00274, hit.NeutralMass, 4);
        }

        /// <summary>
        /// Both terminal modifications here are static 2.0 elements. Unlike the 1.4 test, the
        /// expected neutral mass is the file's own 1000.5.
        /// </summary>
        [Fact]
        public void ImportsVersion2SequestHtFile()
        {
            var path = files.Write("run", "SequestHT",
                Parameter("DynamicModification1", oxidationElement)
                + Parameter("StaticModificationNPeptide", "&lt;Modification Version='1' Name='Acetyl' DeltaAverageMass='42.0367' Terminus='Any_N_Terminus'/>")
                + Parameter("StaticModificationCPeptide", "&lt;Modification Version='2' Name='Amidated' DeltaAverageMass='-0.9848' AminoAcids='Any_C_Terminus'/>"),
                Hit("AMK", "xcorr", Modifications("mod_nterm_mass='42.0367' mod_cterm_mass='-0.9848'", 2, 147.192)));

            var hit = Assert.Single(files.Read(ProteomeDiscovererVersion.TwoPointZero, path));

            Assert.Equal("v2 spectrum", hit.Title);
            Assert.Equal("Oxidation@1 Acetyl@-1 Amidated@3", Names(hit));
            Assert.Equal(1000.5, hit.NeutralMass);
        }

        /// <summary>
        /// Every engine's parameter name and each version's value format must give the same single
        /// oxidation on M, which is pepXML position 2 of AMK. The last two cases check that text
        /// after a semicolon, whether another entry or nothing, adds no modification and causes no
        /// failure.
        /// </summary>
        [Theory]
        [InlineData(false, "Mascot", "DynModification_1", humanReadableOxidation)]
        [InlineData(false, "SequestHT", "DynamicModification1", humanReadableOxidation)]
        [InlineData(false, "SEQUEST", "DynMod_1", humanReadableOxidation)]
        [InlineData(true, "Mascot", "DynModification_1", oxidationElement)]
        [InlineData(true, "MS Amanda", "DynMod_1", oxidationElement)]
        [InlineData(true, "PMI-Byonic", "ModificationsText", "Oxidation / +15.9994 @ M | common1; % not a modification")]
        [InlineData(true, "PMI-Byonic", "ModificationsText", "Oxidation / +15.9994 @ M; ")]
        public void ReadsTheModificationsOfEachSearchEngine(bool version2, string engine, string parameterName, string parameterValue)
        {
            var path = files.Write("run", engine, Parameter(parameterName, parameterValue),
                Hit("AMK", "ions score", Modifications("", 2, version2 ? 147.192 : 147.0354)));

            var hit = Assert.Single(files.Read(version2 ? ProteomeDiscovererVersion.TwoPointZero : ProteomeDiscovererVersion.OnePointFour, path));

            Assert.Equal("Oxidation@1", Names(hit));
        }

        /// <summary>
        /// The expected result comes from StatMod_1 and DynMod_1, at zero-based 0 and 1 of CMK, and
        /// leaves out the Phospho from DynModification_1.
        /// </summary>
        [Fact]
        public void UnknownSearchEngineKeepsTheParserThatFindsMostModifications()
        {
            // The Mascot names give one modification, the Sequest names two.
            var path = files.Write("run", "Unknown engine",
                Parameter("DynModification_1", "Phospho / +79.966 Da (S)") + Parameter("DynMod_1", humanReadableOxidation)
                + Parameter("StatMod_1", "Carbamidomethyl / +57.021 Da (C)"),
                Hit("CMK", "ionscore", Modifications("", 1, 160.0302, 2, 147.0354)));

            Assert.Equal("Carbamidomethyl@0 Oxidation@1", Names(Assert.Single(files.Read(ProteomeDiscovererVersion.OnePointFour, path))));
        }

        /// <summary>
        /// Each hit resolves an ambiguous letter in a different way. The first X mass equals the
        /// static X value, and the second is expected to read as W. The third is a residue mass
        /// plus an oxidation at one position. In the fourth, B and Z each get a combined mass that
        /// must resolve to D and Q.
        /// </summary>
        [Fact]
        public void ResolvesAmbiguousResidues()
        {
            var path = files.Write("run", "Mascot", ambiguityParameters,
                Hit("GXK", "ionscore", Modifications("", 2, 111.05))
                + Hit("GXK", "ionscore", Modifications("", 2, 186.07931))
                + Hit("GXK", "ionscore", Modifications("", 2, 131.04049, 2, 15.995))
                + Hit("BZK", "ionscore", Modifications("", 1, 114.534935 + 115.02694, 2, 128.550585 + 128.05858)));

            var hits = files.Read(ProteomeDiscovererVersion.OnePointFour, path);

            Assert.Equal(new[] { "Substituted Averagine@1", "Unmodified W@1", "M+Oxidation@1", "Unmodified D@0 Unmodified Q@1" }, hits.Select(Names));
            // The third hit's two entries at one position merge into a single M+Oxidation whose
            // mass is their sum, 147.03549.
            Assert.Equal(131.04049 + 15.995, hits[2].Modifications.Single().Mass, 4);
        }

        /// <summary>
        /// Each case passes position and mass pairs: an X mass that matches nothing, two
        /// modifications on the unambiguous M, three entries at one position, and an X whose two
        /// masses fit no reading. Each must throw InvalidOperationException with the given
        /// fragment.
        /// </summary>
        [Theory]
        [InlineData("GXK", "Unable to disambiguate X", 2, 50.0)]
        [InlineData("AMK", "unambiguous amino acids", 2, 147.0354, 2, 147.0354)]
        [InlineData("GXK", "more than 2 modifications", 2, 131.04049, 2, 15.995, 2, 15.995)]
        [InlineData("GXK", "Unable to interpret the modifications on X", 2, 131.04049, 2, 50.0)]
        public void RejectsModificationsItCannotInterpret(string peptide, string message, params double[] positionsAndMasses)
        {
            var path = files.Write("run", "Mascot", ambiguityParameters, Hit(peptide, "ionscore", Modifications("", positionsAndMasses)));

            var exception = Assert.Throws<InvalidOperationException>(() => files.Read(ProteomeDiscovererVersion.OnePointFour, path));

            Assert.Contains(message, exception.Message);
        }

        /// <summary>
        /// The hit has no modifications, so only the parameter's format decides the outcome. 1.4
        /// text read as 2.0 names v1.4, and a 2.0 element read as 1.4 names v2.0. Text in neither
        /// format is reported as unrecognised.
        /// </summary>
        [Theory]
        [InlineData(true, humanReadableOxidation, "produced by Proteome Discoverer v1.4")]
        [InlineData(false, oxidationElement, "produced by Proteome Discoverer v2.0")]
        [InlineData(true, "Oxidation on M", "unrecognised format")]
        public void FileOfAnotherVersionTellsWhichVersionToPick(bool readAsVersion2, string parameterValue, string message)
        {
            var path = files.Write("run", "Mascot", Parameter("DynModification_1", parameterValue), Hit("AMK", "ionscore", ""));

            var exception = Assert.Throws<InvalidModificationParameterValueFormatException>(() =>
                files.Read(readAsVersion2 ? ProteomeDiscovererVersion.TwoPointZero : ProteomeDiscovererVersion.OnePointFour, path));

            Assert.Contains(message, exception.Message);
        }

        /// <summary>
        /// Without the MGF the reader throws SkipFileException, but only after asking for run.mgf.
        /// </summary>
        [Fact]
        public void MissingMgfFileSkipsThePepXmlFile()
        {
            var path = files.Write("run", "Mascot", "", Hit("AMK", "ionscore", ""), withMgf: false);

            Assert.Throws<SkipFileException>(() => files.Read(ProteomeDiscovererVersion.OnePointFour, path));
            Assert.Equal(new[] { "run.mgf" }, files.AskedFor);
        }

        /// <summary>
        /// The second of three files has no MGF, so it is skipped with a message that starts with
        /// its file name, while the other two still give their hits. Progress across all files
        /// never falls and ends at 1.0.
        /// </summary>
        [Fact]
        public void ReadsSeveralFilesInOneImportWithProgressAndCancel()
        {
            var hit = Hit("AMK", "xcorr", "");
            var fileNames = new[] { files.Write("first", "SequestHT", "", hit), files.Write("second", "SequestHT", "", hit, withMgf: false), files.Write("third", "SequestHT", "", hit) };
            var reader = new MultiFileReader(file => new PepXmlReaderWithProgress(ProteomeDiscovererVersion.TwoPointZero, new PepXmlFileInfo(file), files), fileNames);
            var progress = new List<double>();
            reader.ProgressUpdated += (sender, e) => progress.Add(reader.Progress);

            reader.Read(CancellationToken.None);

            // Hits from the multi-file reader are dictionaries read by field name, such as Title.
            Assert.Equal(new[] { "v2 spectrum", "v2 spectrum" }, reader.Hits.Select(hitRead => hitRead["Title"]));
            Assert.StartsWith("second.pep.xml: ", Assert.Single(reader.SkippedFiles));
            Assert.Equal(progress.OrderBy(value => value), progress);
            Assert.Equal(1.0, progress.Last());

            // After a Read with an already cancelled token, Hits is null, so the earlier run's
            // hits are not kept.
            Assert.Throws<OperationCanceledException>(() => reader.Read(new CancellationToken(true)));
            Assert.Null(reader.Hits);
        }

        /// <summary>
        /// Progress is set directly, so the reader needs no file info or files. An update is raised
        /// only when the rounded percentage rises. 0.121 gives 12% and is reported, and 0.124 is
        /// still 12%. 0.126 rounds to 13% and 0.5 to 50%. The falls to 0.4 and 0.404 raise nothing.
        /// </summary>
        [Fact]
        public void ProgressIsReportedOnlyWhenTheWholePercentageRises()
        {
            var reader = new PepXmlReaderWithProgress(ProteomeDiscovererVersion.OnePointFour, null, null);
            var updates = new List<double>();
            reader.ProgressUpdated += (sender, e) => updates.Add(reader.Progress);

            foreach (var progress in new[] { 0.121, 0.124, 0.126, 0.5, 0.4, 0.404 })
            {
                reader.Progress = progress;
            }

            Assert.Equal(new[] { 0.121, 0.126, 0.5 }, updates);
        }

        /// <summary>
        /// With a non-empty ModificationsText, the table holds its oxidation on M and ignores the
        /// DynamicModification1 phospho on S. With an empty summary, the single-modification
        /// parameter is used instead.
        /// </summary>
        [Theory]
        [InlineData("Oxidation / +15.9994 @ M | common1", true)]
        [InlineData("", false)]
        public void ByonicSummaryIsPreferredToSingleModificationParameters(string summary, bool summaryUsed)
        {
            var searchSummary = XElement.Parse("<search_summary xmlns='http://regis-web.systemsbiology.net/pepXML' search_engine='PMI-Byonic'>"
                + Parameter("ModificationsText", summary)
                + Parameter("DynamicModification1", "&lt;Modification Version='2' Name='Phospho' DeltaAverageMass='79.9799' AminoAcids='S'/>") + "</search_summary>");

            var table = new ProteomeDiscovererTweaksFactory(ProteomeDiscovererVersion.TwoPointZero).CreateModificationTableReader().ReadModifications(searchSummary);

            Assert.Equal(summaryUsed, table.GetModification('M', 15.9994) != null);
            Assert.Equal(!summaryUsed, table.GetModification('S', 79.9799) != null);
        }
    }
}
