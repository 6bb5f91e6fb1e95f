/*
 * Wraps one language ignore entry for binding, reading and writing straight through to the wrapped
 * LanguageIgnoreListItem so edits land in the model at once. It records the IsChecked value seen
 * at construction so WasChanged can report whether the user altered it; delete selection is held
 * only here and reported through IsSelectedForDeleteChanged.
 */
using System;
using Alvario.Infrastructure;
using Alvario.Infrastructure.MyComputer.FlashScanner.IgnoreList;
using Alvario.Modules.MyComputer.Core.IgnoreList;

namespace Alvario.Modules.MyComputer.ViewModel.IgnoreList
{
    public class LanguageIgnoreListItemViewModel : ViewModelBase
    {
        /// <summary>
        /// Snapshot taken once in the constructor and never updated, even after a save.
        /// </summary>
        private readonly bool isCheckedOldValues;
        private readonly LanguageIgnoreListItemModel languageIgnoreListItemModel;
        private bool isSelectedForDelete;

        public LanguageIgnoreListItemViewModel(LanguageIgnoreListItemModel languageIgnoreListItemModel)
        {
            this.languageIgnoreListItemModel = languageIgnoreListItemModel;
            this.isCheckedOldValues = this.languageIgnoreListItemModel.LanguageIgnoreListItem.IsChecked;
        }

        public bool IsChecked
        {
            get { return languageIgnoreListItemModel.LanguageIgnoreListItem.IsChecked; }
            set
            {
                languageIgnoreListItemModel.LanguageIgnoreListItem.IsChecked = value;
                RaisePropertyChanged(nameof(IsChecked));
            }
        }

        public bool IsEnabled
        {
            get { return languageIgnoreListItemModel.LanguageIgnoreListItem.IsEnabled; }
            set
            {
                languageIgnoreListItemModel.LanguageIgnoreListItem.IsEnabled = value;
                RaisePropertyChanged(nameof(IsEnabled));
            }
        }

        public bool IsSelectedForDelete
        {
            get { return isSelectedForDelete; }
            set
            {
                isSelectedForDelete = value;
                RaisePropertyChanged(nameof(IsSelectedForDelete));
                // The owner is notified after the property change is raised; the null-conditional
                // call lets an item work with no callback set.
                IsSelectedForDeleteChanged?.Invoke();
            }
        }

        public Action IsSelectedForDeleteChanged { get; set; }

        /// <summary>
        /// Replacing the item changes what every other property reads, but the IsChecked snapshot
        /// still refers to the original item.
        /// </summary>
        public LanguageIgnoreListItem LanguageIgnoreListItemModel
        {
            get { return languageIgnoreListItemModel.LanguageIgnoreListItem; }
            set
            {
                languageIgnoreListItemModel.LanguageIgnoreListItem = value;
                RaisePropertyChanged(nameof(LanguageIgnoreListItemModel));
            }
        }

        public string Name
        {
            get { return languageIgnoreListItemModel.LanguageIgnoreListItem.Culture; }
            set
            {
                languageIgnoreListItemModel.LanguageIgnoreListItem.Culture = value;
                RaisePropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// Compares only against the starting value, e.g. an entry that began checked and was
        /// toggled off and on again reports false.
        /// </summary>
        public bool WasChanged() => IsChecked != isCheckedOldValues;
    }
}
