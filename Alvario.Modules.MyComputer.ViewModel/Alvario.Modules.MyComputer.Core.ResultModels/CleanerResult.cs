using System.Collections.Generic;

namespace Alvario.Modules.MyComputer.Core.ResultModels
{
    /// <summary>
    /// The outcome of a cleanup: how many files of what size were removed, and the files that
    /// could not be deleted.
    /// </summary>
    public class CleanerResult
    {
        public long Count { get; set; }

        public long Size { get; set; }

        public List<FileResultModel> FailedToDeleteFileModels { get; } = new List<FileResultModel>();
    }

    /// <summary>
    /// The files of one part of a cleanup that could not be deleted.
    /// </summary>
    public class FileResultModel
    {
        public List<FileModel> FailderToDeleteFiles { get; } = new List<FileModel>();

        public class FileModel
        {
            public string FullName { get; set; }

            public long Size { get; set; }
        }
    }
}
