// Stand-in for the host application, which cannot be had: finds the plug-in's import methods through MEF,
// as the host does, and runs the one whose title it is given.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Globalization;
using System.Linq;

namespace ImportHost
{
    internal static class Program
    {
        private const string importMethodContractName = "Nonlinear.Rothbury.Lcms.ProteinIdImportMethod2";

        /// <summary>
        /// No argument: lists each import method's Title and Identifier. A Title: runs that method and
        /// prints its hits, tab-separated, then their count.
        /// </summary>
        [STAThread]
        private static int Main(string[] args)
        {
            using (var catalog = new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory, "ProteomeDiscovererPepXml.dll"))
            using (var container = new CompositionContainer(catalog))
            {
                var importMethods = container.GetExports<Func<IEnumerable<IDictionary<string, object>>>, IDictionary<string, object>>(importMethodContractName).ToList();
                if (args.Length == 0)
                {
                    foreach (var importMethod in importMethods)
                    {
                        Console.WriteLine("{0}\t{1}", importMethod.Metadata["Title"], importMethod.Metadata["Identifier"]);
                    }
                    return 0;
                }

                var chosenMethod = importMethods.FirstOrDefault(importMethod => (string)importMethod.Metadata["Title"] == args[0]);
                if (chosenMethod == null)
                {
                    Console.Error.WriteLine("No import method is titled \"{0}\".", args[0]);
                    return 1;
                }

                var hits = chosenMethod.Value();
                if (hits == null)
                {
                    Console.WriteLine("Cancelled");
                    return 0;
                }

                var count = 0;
                foreach (var hit in hits)
                {
                    Console.WriteLine(String.Join("\t", hit.Values.Select(value => Convert.ToString(value, CultureInfo.InvariantCulture))));
                    count++;
                }
                Console.WriteLine("{0} hits", count);
                return 0;
            }
        }
    }
}
