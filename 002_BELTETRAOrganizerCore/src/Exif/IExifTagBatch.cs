/*
 * A batch tag read: Run returns tag lists keyed by string, and Monitorable reports progress.
 */
using System.Collections.Generic;
using BELTETRA.Organizer.Core.ProgressMonitoring;

namespace BELTETRA.Organizer.Exif
{
    public interface IExifTagBatch
    {
        IDictionary<string, IList<ExifTag>> Run();

        IMonitorable Monitorable
        { get; }
    }
}
