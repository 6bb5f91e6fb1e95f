/*
 * Checks two conversions of cleanup data. The first builds a view model tree with ticks set by
 * hand, turns it into a ScannerResult through ViewModelToScanResultFactory, and checks which parts
 * survive and that they point at the very scanner models and remains used. The second feeds a
 * CleanerResult to FailedToDeleteFilesViewModel and checks the totals and the list of files that
 * stayed.
 */
using System;
using System.Collections.Generic;
using Alvario.Modules.MyComputer.Core.ResultModels;
using Alvario.Modules.MyComputer.Core.ScannerModels;
using Alvario.Modules.MyComputer.ViewModel.FaildedToDeleteFiles;
using Alvario.Modules.MyComputer.ViewModel.Factory;
using Alvario.Modules.MyComputer.ViewModel.TrashItem;
using Xunit;

namespace Alvario.Tests
{
    public class ScanResultTests
    {
        [Fact]
        public void CleanupRequestKeepsOnlyTickedPartsOfTheTree()
        {
            // Two path models are shared by several remains, so the result can be checked for
            // gathering remains by path.
            TrashPathScannerModel logs = new TrashPathScannerModel();
            TrashPathScannerModel cache = new TrashPathScannerModel();
            TrashPathRemain tickedLog = new TrashPathRemain(logs);
            // A ticked data source whose remains are one ticked log, one unticked log and one
            // unticked cache entry.
            TrashDataSourceScannerResultViewModel tickedSource = DataSource(true,
                Remain(tickedLog, true), Remain(new TrashPathRemain(logs), false), Remain(new TrashPathRemain(cache), false));
            // A partly ticked group that holds an untouched partly ticked group, the ticked
            // source, and an unticked source whose only remain is ticked.
            TrashGroupScannerResultViewModel partlyTickedGroup = Group(null,
                Group(null), tickedSource, DataSource(false, Remain(new TrashPathRemain(logs), true)));

            // The top list also has an unticked group over a ticked source, and a ticked source
            // with no group around it.
            ScannerResult scannerResult = new ViewModelToScanResultFactory().CreateScannerResult(new List<TrashItemViewModel>
            {
                partlyTickedGroup, Group(false, DataSource(true)), DataSource(true),
            });

            // Only the partly ticked group remains. An unticked group is dropped with all it
            // holds, and a data source at top level has no place in a ScannerResult.
            TrashGroupScannerResult group = Assert.Single(scannerResult.TrashGroupScannerResults);
            Assert.Same(partlyTickedGroup.TrashGroupScannerResult.TrashGroupScannerModel, group.TrashGroupScannerModel);
            // The inner partly ticked group is kept even though it holds nothing.
            Assert.Empty(Assert.Single(group.TrashGroupScannerResults).TrashDataSourceScannerResults);
            // The unticked source is dropped although its remain is ticked.
            TrashDataSourceScannerResult source = Assert.Single(group.TrashDataSourceScannerResults);
            Assert.Same(tickedSource.TrashDataSourceScannerResult.TrashDataSourceScannerModel, source.TrashDataSourceScannerModel);
            // There is one path: the cache path had no ticked remain, and the unticked log remain
            // is left out of the logs path.
            TrashPathScannerResult path = Assert.Single(source.TrashPathScannerResults);
            Assert.Same(logs, path.TrashPathScannerModel);
            Assert.Same(tickedLog, Assert.Single(path.TrashPathRemains));
        }

        [Fact]
        public void CleanupSummaryCountsAndListsFilesThatWereNotDeleted()
        {
            CleanerResult cleanerResult = new CleanerResult { Count = 7, Size = 4096 };
            FileResultModel browser = new FileResultModel();
            browser.FailderToDeleteFiles.Add(new FileResultModel.FileModel { FullName = "/tmp/cache/a.tmp", Size = 100 });
            browser.FailderToDeleteFiles.Add(new FileResultModel.FileModel { FullName = "/tmp/cache/b.tmp", Size = 20 });
            FileResultModel logs = new FileResultModel();
            logs.FailderToDeleteFiles.Add(new FileResultModel.FileModel { FullName = "/var/log/app.log", Size = 3 });
            cleanerResult.FailedToDeleteFileModels.Add(browser);
            cleanerResult.FailedToDeleteFileModels.Add(logs);

            FailedToDeleteFilesViewModel summary = new FailedToDeleteFilesViewModel(cleanerResult);

            Assert.Equal(7, summary.CountDeleted);
            Assert.Equal(4096, summary.SizeDeleted);
            // Worked totals: 2 + 1 = 3 files failed, and 100 + 20 + 3 = 123 bytes stayed.
            Assert.Equal(3, summary.CountNotDeleted);
            Assert.Equal(123, summary.SizeNotDeleted);
            // Every name is followed by a newline, so the joined text ends in one.
            Assert.Equal(string.Join(Environment.NewLine, "/tmp/cache/a.tmp", "/tmp/cache/b.tmp", "/var/log/app.log", ""), summary.FailedToDeleteFilesFriendlyString);

            // With no failures, the counts are zero and the text is empty.
            FailedToDeleteFilesViewModel nothingFailed = new FailedToDeleteFilesViewModel(new CleanerResult());
            Assert.Equal(0, nothingFailed.CountNotDeleted);
            Assert.Equal(0, nothingFailed.SizeNotDeleted);
            Assert.Equal(string.Empty, nothingFailed.FailedToDeleteFilesFriendlyString);
        }

        /// <summary>
        /// Each helper wraps a fresh scanner model, so every node has its own model for the Same
        /// checks.
        /// </summary>
        private static TrashGroupScannerResultViewModel Group(bool? isChecked, params TrashItemViewModel[] children)
        {
            TrashGroupScannerResultViewModel group = new TrashGroupScannerResultViewModel(new TrashGroupScannerResult(new TrashGroupScannerModel())) { IsChecked = isChecked };
            foreach (TrashItemViewModel child in children)
            {
                group.TrashItemViewModels.Add(child);
            }

            return group;
        }

        private static TrashDataSourceScannerResultViewModel DataSource(bool? isChecked, params TrashItemViewModel[] children)
        {
            TrashDataSourceScannerResultViewModel dataSource = new TrashDataSourceScannerResultViewModel(new TrashDataSourceScannerResult(new TrashDataSourceScannerModel())) { IsChecked = isChecked };
            foreach (TrashItemViewModel child in children)
            {
                dataSource.Trash.Add(child);
            }

            return dataSource;
        }

        private static TrashPathRemainViewModel Remain(TrashPathRemain trashPathRemain, bool? isChecked)
        {
            return new TrashPathRemainViewModel(trashPathRemain) { IsChecked = isChecked };
        }
    }
}
