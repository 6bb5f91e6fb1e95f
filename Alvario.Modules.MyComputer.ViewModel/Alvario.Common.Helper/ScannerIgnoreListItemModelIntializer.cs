using System.IO;
using Alvario.Infrastructure.LocalizationUtilities;
using Alvario.Infrastructure.MyComputer.FlashScanner.IgnoreList;
using Alvario.Modules.MyComputer.Core.IgnoreList;

namespace Alvario.Common.Helper
{
    public class ScannerIgnoreListItemModelIntializer
    {
        /// <summary>
        /// Fills the model for a folder that the user added: the name reads "Folder" (translated)
        /// and the path, the description is the path, and a folder that no longer exists is invalid.
        /// </summary>
        public ScannerIgnoreListItemModel InitializeUserDefinedDirectory(ScannerIgnoreListItemModel scannerIgnoreListItemModel, ScannerIgnoreListItem scannerIgnoreListItem)
        {
            scannerIgnoreListItemModel.ScannerIgnoreListItem = scannerIgnoreListItem;
            scannerIgnoreListItemModel.NameItems.Add(new LocalizationPropertyItem { Value = "Folder", CanLocalization = true });
            scannerIgnoreListItemModel.NameItems.Add(new LocalizationPropertyItem { Value = scannerIgnoreListItem.DirectoryPath });
            scannerIgnoreListItemModel.DescriptionItems.Add(new LocalizationPropertyItem { Value = scannerIgnoreListItem.DirectoryPath });
            scannerIgnoreListItemModel.IsInvalid = !Directory.Exists(scannerIgnoreListItem.DirectoryPath);
            return scannerIgnoreListItemModel;
        }
    }
}
