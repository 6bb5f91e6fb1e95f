/*
 * Wraps each level of a ScannerResult in a tickable node for a tree view. Groups list child nodes
 * of any kind, data sources list their remains, and each node keeps the result object it was made
 * from. The tick lives in the shared base class, which raises PropertyChanged on every set.
 */
using System.Collections.ObjectModel;
using Alvario.Infrastructure;
using Alvario.Modules.MyComputer.Core.ResultModels;

namespace Alvario.Modules.MyComputer.ViewModel.TrashItem
{
    /// <summary>
    /// A node of the scan result tree; IsChecked is null while the node is partly ticked.
    /// </summary>
    public abstract class TrashItemViewModel : ViewModelBase
    {
        private bool? isChecked;

        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                // The event is raised even when the value is unchanged. Setting the value touches
                // only this node; parents and children are not updated here.
                isChecked = value;
                RaisePropertyChanged(nameof(IsChecked));
            }
        }
    }

    public class TrashGroupScannerResultViewModel : TrashItemViewModel
    {
        public TrashGroupScannerResultViewModel(TrashGroupScannerResult trashGroupScannerResult)
        {
            TrashGroupScannerResult = trashGroupScannerResult;
        }

        public TrashGroupScannerResult TrashGroupScannerResult { get; }

        /// <summary>
        /// Observable, so a bound tree shows children as they are added or removed. The tests put
        /// both groups and data sources here.
        /// </summary>
        public ObservableCollection<TrashItemViewModel> TrashItemViewModels { get; } = new ObservableCollection<TrashItemViewModel>();
    }

    public class TrashDataSourceScannerResultViewModel : TrashItemViewModel
    {
        public TrashDataSourceScannerResultViewModel(TrashDataSourceScannerResult trashDataSourceScannerResult)
        {
            TrashDataSourceScannerResult = trashDataSourceScannerResult;
        }

        public TrashDataSourceScannerResult TrashDataSourceScannerResult { get; }

        public ObservableCollection<TrashItemViewModel> Trash { get; } = new ObservableCollection<TrashItemViewModel>();
    }

    public class TrashPathRemainViewModel : TrashItemViewModel
    {
        public TrashPathRemainViewModel(TrashPathRemain trashPathRemain)
        {
            TrashPathRemain = trashPathRemain;
        }

        public TrashPathRemain TrashPathRemain { get; }
    }
}
