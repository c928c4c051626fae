// Stand-in for the host application's import library, which cannot be had.
using System;
using System.Collections.Generic;
using System.Threading;

namespace MsmsImportExport
{
    /// <summary>
    /// Reads the search hits of one file, telling its progress as it goes.
    /// </summary>
    public interface IReadSearchResultsFile : IDisposable
    {
        IEnumerable<PeptideSearchHit> Read(CancellationToken cancellationState);

        double Progress { get; }

        event EventHandler ProgressUpdated;
    }
}
