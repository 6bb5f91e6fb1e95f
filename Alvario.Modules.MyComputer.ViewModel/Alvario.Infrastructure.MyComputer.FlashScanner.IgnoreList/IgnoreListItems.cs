using System.Xml.Serialization;

namespace Alvario.Infrastructure.MyComputer.FlashScanner.IgnoreList
{
    /// <summary>
    /// A folder that the scanner skips.
    /// </summary>
    public class ScannerIgnoreListItem
    {
        [XmlAttribute]
        public string DirectoryPath { get; set; }
    }

    /// <summary>
    /// A language whose resources the scanner skips while IsChecked is set.
    /// </summary>
    public class LanguageIgnoreListItem
    {
        [XmlAttribute]
        public string Culture { get; set; }

        [XmlAttribute]
        public bool IsChecked { get; set; }

        [XmlAttribute]
        public bool IsEnabled { get; set; }
    }
}
