/*
 * Checks through MEF that the assembly holding ReaderApi exports exactly two import methods under
 * the queried contract name, one for each supported version. Each export is a function returning a
 * sequence of dictionaries, and its metadata supplies the Title and Identifier compared here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;

using Xunit;

namespace ProteomeDiscovererPepXml.Tests
{
    public class ReaderApiTests
    {
        [Fact]
        public void HostFindsBothImportMethodsByContractName()
        {
            using (var container = new CompositionContainer(new AssemblyCatalog(typeof(ReaderApi).Assembly)))
            {
                var importMethods = container.GetExports<Func<IEnumerable<IDictionary<string, object>>>, IDictionary<string, object>>("Nonlinear.Rothbury.Lcms.ProteinIdImportMethod2");

                // Sorting the title and identifier pairs makes the check independent of the order
                // in which the catalog finds the exports.
                Assert.Equal(
                    new[] { "Proteome Discoverer v1.4 (pepXML) F3C1D956-5CC6-4BB5-BA71-389E5ECA07F5", "Proteome Discoverer v2.x (pepXML) FAD92B6A-F0B8-4E4C-BE24-116FA2DB1280" },
                    importMethods.Select(method => method.Metadata["Title"] + " " + method.Metadata["Identifier"]).OrderBy(method => method));
            }
        }
    }
}
