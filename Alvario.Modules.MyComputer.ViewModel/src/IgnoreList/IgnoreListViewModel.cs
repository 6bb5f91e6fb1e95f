/*
 * Backs an ignore-list screen with two lists: folder entries and language entries. The constructor
 * loads both from the controller synchronously, drops folder entries flagged invalid and wires
 * each item's selection callback to RefreshIsDeleteEnabled so IsDeleteEnabled follows the
 * selection. Removing tells the controller about the selected folder items before taking them out
 * of the view; adding asks the user for a folder, registers it with the controller and appends a
 * view model built for it; saving passes every language item to the controller.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Dialogs;
using System.Windows.Forms;
using Alvario.Common.Helper;
using Alvario.Infrastructure;
using Alvario.Infrastructure.MyComputer.FlashScanner.IgnoreList;
using Alvario.Modules.MyComputer.Core.IgnoreList;

namespace Alvario.Modules.MyComputer.ViewModel.IgnoreList
{
    public class IgnoreListViewModel : ViewModelBase, IIgnoreListViewModel
    {
        private readonly IScannerIgnoreListController scannerIgnoreListController;
        private bool isDeleteEnabled;

        public IgnoreListViewModel(IScannerIgnoreListController scannerIgnoreListController)
        {
            RemoveIgnoreItemsCommand = new DelegateCommand(RemoveIgnoreItems);
            UploadIgnoreItemCommand = new DelegateCommand(UploadIgnoreItem);
            SaveLanguageIgnoreListCommand = new DelegateCommand(SaveLanguageIgnoreList);
            this.scannerIgnoreListController = scannerIgnoreListController;

            // Wait blocks the constructing thread until loading finishes, so Result below is
            // ready; a fault in the task surfaces here as an AggregateException.
            Task<IEnumerable<ScannerIgnoreListItemModel>> ignoreListModelsTask = this.scannerIgnoreListController.InitializeIgnoreListModels();
            ignoreListModelsTask.Wait();

            // Both collections are created before filling so the bound views see the complete
            // lists after construction.
            IgnoreItemsCollection = new ObservableCollection<ScannerIgnoreListItemViewModel>();
            LanguageIgnoreItemsCollection = new ObservableCollection<LanguageIgnoreListItemViewModel>();
            foreach (ScannerIgnoreListItemModel ignoreListModel in ignoreListModelsTask.Result)
            {
                ScannerIgnoreListItemViewModel ignoreListItemViewModel = InitializeScannerIgnoreItemViewModel(ignoreListModel);

                // Invalid entries are only hidden from the view; nothing is removed from the
                // controller here.
                if (!ignoreListItemViewModel.IsInvalid)
                {
                    IgnoreItemsCollection.Add(ignoreListItemViewModel);
                }
            }

            Task<IEnumerable<LanguageIgnoreListItemModel>> languageIgnoreCloneListModels = this.scannerIgnoreListController.InitializeLanguageIgnoreCloneListModels();
            languageIgnoreCloneListModels.Wait();
            foreach (LanguageIgnoreListItemModel languageIgnoreListModel in languageIgnoreCloneListModels.Result)
            {
                LanguageIgnoreListItemViewModel languageIgnoreListItemView = new LanguageIgnoreListItemViewModel(languageIgnoreListModel);
                LanguageIgnoreItemsCollection.Add(languageIgnoreListItemView);
                // The callback is attached after the item is added, so building the list raises no
                // refreshes.
                languageIgnoreListItemView.IsSelectedForDeleteChanged = RefreshIsDeleteEnabled;
            }
        }

        public ObservableCollection<ScannerIgnoreListItemViewModel> IgnoreItemsCollection { get; }

        public bool IsDeleteEnabled
        {
            get { return isDeleteEnabled; }
            set
            {
                isDeleteEnabled = value;
                RaisePropertyChanged(nameof(IsDeleteEnabled));
            }
        }

        public ObservableCollection<LanguageIgnoreListItemViewModel> LanguageIgnoreItemsCollection { get; }
        public ICommand RemoveIgnoreItemsCommand { get; set; }
        public ICommand SaveLanguageIgnoreListCommand { get; }
        public ICommand UploadIgnoreItemCommand { get; set; }

        /// <summary>
        /// Only folder entries re-translate; language entries show their culture value as stored.
        /// </summary>
        public void OnLocalizationChanged()
        {
            foreach (ScannerIgnoreListItemViewModel scannerIgnoreListItemViewModel in IgnoreItemsCollection)
            {
                scannerIgnoreListItemViewModel.OnLocalizationChanged();
            }
        }

        private ScannerIgnoreListItemViewModel InitializeScannerIgnoreItemViewModel(ScannerIgnoreListItemModel scannerIgnoreListItemModel)
        {
            ScannerIgnoreListItemViewModel resultItemViewModel = new ScannerIgnoreListItemViewModel(scannerIgnoreListItemModel);
            resultItemViewModel.IsSelectedForDeleteChanged = RefreshIsDeleteEnabled;
            return resultItemViewModel;
        }

        /// <summary>
        /// True when at least one entry in IgnoreItemsCollection is selected for delete.
        /// </summary>
        private void RefreshIsDeleteEnabled()
        {
            IsDeleteEnabled = IgnoreItemsCollection.Any(item => item.IsSelectedForDelete);
        }

        private void RemoveIgnoreItems()
        {
            // ToList snapshots the selection before the collection is changed, since removing
            // items while enumerating the live query would throw.
            List<ScannerIgnoreListItemViewModel> resultViewModelsToRemove = IgnoreItemsCollection.Where(item => item.IsSelectedForDelete).ToList();

            // The controller is updated before the view, so the removed items are passed while
            // they are still known to the view model.
            scannerIgnoreListController.RemoveIgnoreListItemRange(resultViewModelsToRemove.Select(item => item.ScannerIgnoreListItem));

            foreach (ScannerIgnoreListItemViewModel resultViewModelToRemove in resultViewModelsToRemove)
            {
                IgnoreItemsCollection.Remove(resultViewModelToRemove);
            }

            // No selected items remain after removal, so this turns IsDeleteEnabled off.
            RefreshIsDeleteEnabled();
        }

        /// <summary>
        /// The command parameter is unused; every language item is sent, not only those whose
        /// WasChanged is true.
        /// </summary>
        private void SaveLanguageIgnoreList(object obj)
        {
            scannerIgnoreListController.SaveLanguageIgnoreList(LanguageIgnoreItemsCollection.Select(item => item.LanguageIgnoreListItemModel).ToList());
        }

        private void UploadIgnoreItem()
        {
            Dialogs.FolderBrowserDialog folderBrowserDialog = new Dialogs.FolderBrowserDialog();

            // Cancelling the dialog, or confirming with no path, leaves both the controller and
            // the list unchanged.
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            string selectedDirectoryPath = folderBrowserDialog.SelectedPath;
            
            if (string.IsNullOrEmpty(selectedDirectoryPath))
            {
                return;
            }
            
            scannerIgnoreListController.AddToIgnoreList(selectedDirectoryPath);
            var initializer = new ScannerIgnoreListItemModelIntializer();
            // The displayed entry is built locally from a fresh item holding only the path rather
            // than read back from the controller, and it is added without the IsInvalid check
            // applied at load time.
            var scannerIgnoreListItemModel = initializer.InitializeUserDefinedDirectory(new ScannerIgnoreListItemModel(), new ScannerIgnoreListItem()
            {
                DirectoryPath = selectedDirectoryPath,
            });

            IgnoreItemsCollection.Add(InitializeScannerIgnoreItemViewModel(scannerIgnoreListItemModel));
        }
    }
}
