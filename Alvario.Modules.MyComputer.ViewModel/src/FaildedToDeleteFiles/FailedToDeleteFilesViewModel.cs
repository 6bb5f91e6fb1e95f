/*
 * Summarises a cleaning run for display. The constructor flattens every failed-deletion entry of a
 * CleanerResult into one file list, then derives deleted and not-deleted counts and sizes and
 * builds a text listing of the failed files. All properties are set once in the constructor and
 * have private setters.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Alvario.Modules.MyComputer.Core.ResultModels;

namespace Alvario.Modules.MyComputer.ViewModel.FaildedToDeleteFiles
{
    public class FailedToDeleteFilesViewModel
    {
        private readonly IList<FileResultModel.FileModel> notDeletedFiles;

        public FailedToDeleteFilesViewModel(CleanerResult cleanerResult)
        {
            // Flattens each failed-deletion entry's file list into one list, which both setup
            // methods below read, so it must be filled first.
            notDeletedFiles = cleanerResult.FailedToDeleteFileModels
                .SelectMany(failedToDelete => failedToDelete.FailderToDeleteFiles).ToList();
            SetupSizeAndCount(cleanerResult);
            SetupFailedToDeleteFilesString();
        }
        #region Public Properties

        public string FailedToDeleteFilesFriendlyString { get; private set; }

        public long CountNotDeleted { get; private set; }
        
        public long CountDeleted { get; private set; }
        
        public long SizeNotDeleted { get; private set; }
        
        public long SizeDeleted { get; private set; }

        #endregion
        #region Private Methods

        private void SetupSizeAndCount(CleanerResult cleanerResult)
        {
            CountNotDeleted = notDeletedFiles.Count;
            // Deleted figures come straight from the CleanerResult's own Count and Size, while the
            // not-deleted figures are computed from the flattened list.
            CountDeleted = cleanerResult.Count;
            SizeNotDeleted = notDeletedFiles.Sum(item => item.Size);
            SizeDeleted = cleanerResult.Size;
        }


        private void SetupFailedToDeleteFilesString()
        {
            StringBuilder failedToDeleteFilesFriendlyString = new StringBuilder();
            foreach (FileResultModel.FileModel notDeletedFile in notDeletedFiles)
            {
                // Each full name goes on its own line, leaving a trailing line break; with no
                // failed files the string is empty.
                failedToDeleteFilesFriendlyString.AppendLine(notDeletedFile.FullName);
            }

            FailedToDeleteFilesFriendlyString = failedToDeleteFilesFriendlyString.ToString();
        }

        #endregion
    }
}
