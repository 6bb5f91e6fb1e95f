/*
 * Wraps one folder ignore entry for binding, forwarding its properties to the underlying
 * ScannerIgnoreListItemModel. Name and Description are rebuilt from the model's localization item
 * lists at construction and whenever OnLocalizationChanged is called, so the text follows the
 * current language. Delete selection is kept only in the view model and reported through
 * IsSelectedForDeleteChanged, which the owning list uses to refresh its delete command state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alvario.Infrastructure;
using Alvario.Infrastructure.LocalizationUtilities;
using Alvario.Infrastructure.MyComputer.FlashScanner.IgnoreList;
using Alvario.Modules.Language.Managers;
using Alvario.Modules.MyComputer.Core.IgnoreList;

namespace Alvario.Modules.MyComputer.ViewModel.IgnoreList
{
    public class ScannerIgnoreListItemViewModel : ViewModelBase
    {
        private readonly ScannerIgnoreListItemModel scannerIgnoreListItemModel;
        private bool isSelectedForDelete;

        public ScannerIgnoreListItemViewModel(ScannerIgnoreListItemModel scannerIgnoreListItemModel)
        {
            this.scannerIgnoreListItemModel = scannerIgnoreListItemModel;
            SetupLocalizationProperties();
        }

        public string Description
        {
            get { return scannerIgnoreListItemModel.Description; }
            set
            {
                scannerIgnoreListItemModel.Description = value; 
                RaisePropertyChanged(nameof(Description));
            }
        }

        public ScannerIgnoreListItem ScannerIgnoreListItem
        {
            get { return scannerIgnoreListItemModel.ScannerIgnoreListItem; }
            set
            {
                scannerIgnoreListItemModel.ScannerIgnoreListItem = value;
                RaisePropertyChanged(nameof(ScannerIgnoreListItem));
            }
        }

        public bool IsInvalid
        {
            get { return scannerIgnoreListItemModel.IsInvalid; }
            set { scannerIgnoreListItemModel.IsInvalid = value; RaisePropertyChanged(nameof(IsInvalid));}
        }

        public string Name
        {
            get { return scannerIgnoreListItemModel.Name; }
            set { scannerIgnoreListItemModel.Name = value; RaisePropertyChanged(nameof(Name));}
        }

        public bool IsSelectedForDelete
        {
            get { return isSelectedForDelete; }
            set
            {
                isSelectedForDelete = value;
                RaisePropertyChanged(nameof(IsSelectedForDelete));
                // The callback fires after the change notification and is skipped when no owner
                // has set it.
                IsSelectedForDeleteChanged?.Invoke();
            }
        }

        public Action IsSelectedForDeleteChanged { get; set; }
        public void OnLocalizationChanged()
        {
            SetupLocalizationProperties();
        }

        private string GetLocalization(IEnumerable<LocalizationPropertyItem> localizationPropertyItems)
        {
            // Parts marked CanLocalization go through the translation manager, others pass
            // unchanged, and all are joined with single spaces, e.g. a translatable label part and
            // an untranslated path part give the translated label, a space, then the path.
            List<string> localizedValues = localizationPropertyItems
                .Select(item => item.CanLocalization ? TranslationManager.Instance.Translate(item.Value) : item.Value).ToList();

            return string.Join(" ", localizedValues);
        }

        private void SetupLocalizationProperties()
        {
            // An empty item list keeps whatever Name the model already holds instead of
            // overwriting it with an empty string.
            if (scannerIgnoreListItemModel.NameItems.Any())
            {
                // Assigning through the property writes the text back into the model and raises
                // PropertyChanged so the view updates.
                Name = GetLocalization(scannerIgnoreListItemModel.NameItems);
            }

            if (scannerIgnoreListItemModel.DescriptionItems.Any())
            {
                Description = GetLocalization(scannerIgnoreListItemModel.DescriptionItems);
            }
        }
    }
}
