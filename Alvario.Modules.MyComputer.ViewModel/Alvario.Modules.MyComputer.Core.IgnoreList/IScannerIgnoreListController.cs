using System.Collections.Generic;
using System.Threading.Tasks;
using Alvario.Infrastructure.MyComputer.FlashScanner.IgnoreList;

namespace Alvario.Modules.MyComputer.Core.IgnoreList
{
    /// <summary>
    /// Keeps the scan ignore list: the folders and the languages that the scanner skips.
    /// </summary>
    public interface IScannerIgnoreListController
    {
        Task<IEnumerable<ScannerIgnoreListItemModel>> InitializeIgnoreListModels();

        /// <summary>
        /// Copies of the language entries: changing them changes the list only through SaveLanguageIgnoreList.
        /// </summary>
        Task<IEnumerable<LanguageIgnoreListItemModel>> InitializeLanguageIgnoreCloneListModels();

        void AddToIgnoreList(string directoryPath);

        void RemoveIgnoreListItemRange(IEnumerable<ScannerIgnoreListItem> scannerIgnoreListItems);

        bool SaveLanguageIgnoreList(IList<LanguageIgnoreListItem> languageIgnoreListItems);
    }
}
