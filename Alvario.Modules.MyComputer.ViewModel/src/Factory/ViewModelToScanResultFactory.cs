/*
 * Rebuilds a ScannerResult tree from the view-model tree the user has checked and unchecked,
 * keeping only items whose check state is not false. CreateScannerResult walks the top-level
 * items, ConvertTrashGroupViewModel recurses through nested groups and passes data sources to
 * ConvertTrashDataSourceViewModel, which collects their path-remain children and hands them to
 * SetTrashPathScannerResults. That method regroups remains by their scanner model into
 * TrashPathScannerResult objects. A checked group or data source is kept even when nothing beneath
 * it survives, but a path result with no remains is dropped. No state is held between calls.
 */
using System.Collections.Generic;
using System.Linq;
using Alvario.Modules.MyComputer.Core.ResultModels;
using Alvario.Modules.MyComputer.Core.ScannerModels;
using Alvario.Modules.MyComputer.ViewModel.TrashItem;

namespace Alvario.Modules.MyComputer.ViewModel.Factory
{
    public class ViewModelToScanResultFactory
    {
        public ScannerResult CreateScannerResult(IList<TrashItemViewModel> itemViewModels)
        {
            ScannerResult scannerResult = new ScannerResult();
            // Only top-level items that are groups are converted; any other item type at this
            // level is skipped.
            foreach (TrashItemViewModel itemViewModel in itemViewModels)
            {
                if (itemViewModel is TrashGroupScannerResultViewModel trashGroupScannerResultViewModel)
                {
                    TrashGroupScannerResult trashGroupScannerResult = ConvertTrashGroupViewModel(trashGroupScannerResultViewModel);
                    if (trashGroupScannerResult != null)
                    {
                        scannerResult.AddTrashGroupScannerResult(trashGroupScannerResult);
                    }
                }
            }

            return scannerResult;
        }

        private TrashGroupScannerResult ConvertTrashGroupViewModel(TrashGroupScannerResultViewModel item)
        {
            // A group whose IsChecked is false is dropped together with all its children, whatever
            // their own check states; null keeps it so each child decides for itself.
            if (!GetIsChecked(item))
            {
                return null;
            }

            // The rebuilt group wraps the same scanner model as the source result and is returned
            // even if every child is pruned below.
            TrashGroupScannerResult tempTrashGroupScannerResult = new TrashGroupScannerResult(item.TrashGroupScannerResult.TrashGroupScannerModel);
            foreach (TrashItemViewModel itemViewModel in item.TrashItemViewModels)
            {
                if (itemViewModel is TrashGroupScannerResultViewModel groupScannerResultViewModel)
                {
                    TrashGroupScannerResult trashGroupScannerResult = ConvertTrashGroupViewModel(groupScannerResultViewModel);
                    if (trashGroupScannerResult != null)
                    {
                        tempTrashGroupScannerResult.AddTrashGroupScannerResult(trashGroupScannerResult);
                    }
                }
                else if (itemViewModel is TrashDataSourceScannerResultViewModel dataSourceViewModel)
                {
                    TrashDataSourceScannerResult dataSourceScannerResult = ConvertTrashDataSourceViewModel(dataSourceViewModel);

                    if (dataSourceScannerResult != null)
                    {
                        tempTrashGroupScannerResult.AddTrashDataSourceScannerResults(dataSourceScannerResult);
                    }
                }
            }

            return tempTrashGroupScannerResult;
        }

        /// <summary>
        /// Follows the same rule as groups: an unchecked data source yields null and its remains
        /// are never examined.
        /// </summary>
        private TrashDataSourceScannerResult ConvertTrashDataSourceViewModel(TrashDataSourceScannerResultViewModel item)
        {
            if (!GetIsChecked(item))
            {
                return null;
            }

            TrashDataSourceScannerResult trashDataSourceScannerResult = new TrashDataSourceScannerResult(item.TrashDataSourceScannerResult.TrashDataSourceScannerModel);
            List<TrashPathRemainViewModel> trashPathRemainViewModels = new List<TrashPathRemainViewModel>();

            // Only TrashPathRemainViewModel children are collected; other item types under a data
            // source are ignored.
            foreach (TrashItemViewModel dataSourceViewModelItem in item.Trash)
            {
                if (dataSourceViewModelItem is TrashPathRemainViewModel trashPathRemainViewModel)
                {
                    trashPathRemainViewModels.Add(trashPathRemainViewModel);
                }
            }

            SetTrashPathScannerResults(trashDataSourceScannerResult, trashPathRemainViewModels);

            return trashDataSourceScannerResult;
        }

        private TrashPathRemain ConvertTrashPathRemainViewModel(TrashPathRemainViewModel trashPathRemainViewModel)
        {
            if (!GetIsChecked(trashPathRemainViewModel))
            {
                return null;
            }

            return trashPathRemainViewModel.TrashPathRemain;
        }

        private void SetTrashPathScannerResults(
            TrashDataSourceScannerResult trashDataSourceScannerResult,
            IEnumerable<TrashPathRemainViewModel> trashPathRemainViewModels)
        {

            // Remains are bucketed by their TrashPathScannerModel in first-appearance order, e.g.
            // remains A(m1), B(m2), C(m1) give one result for m1 holding A and C, then one for m2
            // holding B.
            var groupedTrashPathRemainViewModels = trashPathRemainViewModels.GroupBy(trashPathRemainViewModel => trashPathRemainViewModel.TrashPathRemain.TrashPathScannerModel);

            foreach (var grouping in groupedTrashPathRemainViewModels)
            {
                TrashPathScannerResult trashPathScannerResult = new TrashPathScannerResult(grouping.Key);
                foreach (TrashPathRemainViewModel trashPathRemainViewModel in grouping)
                {
                    // Each remain is filtered individually, so unchecked remains vanish while
                    // checked siblings stay.
                    TrashPathRemain trashPathRemain = ConvertTrashPathRemainViewModel(trashPathRemainViewModel);

                    if (trashPathRemain != null)
                    {
                        trashPathScannerResult.AddTrarshPathRemain(trashPathRemain);
                    }
                }

                // A path result is attached only if at least one remain survived, so a fully
                // unchecked path group leaves no empty entry.
                if (trashPathScannerResult.TrashPathRemains.Count != 0)
                {
                    trashDataSourceScannerResult.AddTrashPathScannerResult(trashPathScannerResult);
                }
            }
        }

        /// <summary>
        /// Maps the tri-state check: false excludes, while true or null (for example a partially
        /// checked parent) includes.
        /// </summary>
        private bool GetIsChecked(TrashItemViewModel trashItemViewModel)
        {
            if (trashItemViewModel.IsChecked != null)
            {
                return trashItemViewModel.IsChecked.Value;
            }

            return true;
        }
    }
}
