// Stand-in for the host application's import library, which cannot be had.
namespace MsmsImportExport
{
    /// <summary>
    /// Takes the progress of a read, from 0 to 1.
    /// </summary>
    public interface IRecordProgress
    {
        double Progress { get; set; }
    }
}
