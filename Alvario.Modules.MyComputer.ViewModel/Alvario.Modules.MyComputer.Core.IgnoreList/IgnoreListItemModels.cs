using System.Collections.Generic;
using Alvario.Infrastructure.LocalizationUtilities;
using Alvario.Infrastructure.MyComputer.FlashScanner.IgnoreList;

namespace Alvario.Modules.MyComputer.Core.IgnoreList
{
    /// <summary>
    /// A folder entry as the screen shows it: Name and Description are built from their parts.
    /// </summary>
    public class ScannerIgnoreListItemModel
    {
        public ScannerIgnoreListItem ScannerIgnoreListItem { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Set when the folder no longer exists.
        /// </summary>
        public bool IsInvalid { get; set; }

        public List<LocalizationPropertyItem> NameItems { get; } = new List<LocalizationPropertyItem>();

        public List<LocalizationPropertyItem> DescriptionItems { get; } = new List<LocalizationPropertyItem>();
    }

    public class LanguageIgnoreListItemModel
    {
        public LanguageIgnoreListItem LanguageIgnoreListItem { get; set; }
    }
}
