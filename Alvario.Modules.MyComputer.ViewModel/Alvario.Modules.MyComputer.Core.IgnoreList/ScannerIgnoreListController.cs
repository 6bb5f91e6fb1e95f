/*
 * Keeps the scanner's ignore list in one XML file. Load reads the file once into a cached
 * ScannerIgnoreList, and a missing file gives empty lists. Every change edits that cache, and then
 * Save rewrites the whole file. The two Initialize methods load and build models on a thread-pool
 * task. The language models hold copies, so edits on screen reach the file only through
 * SaveLanguageIgnoreList.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Alvario.Common.Helper;
using Alvario.Infrastructure.MyComputer.FlashScanner.IgnoreList;

namespace Alvario.Modules.MyComputer.Core.IgnoreList
{
    /// <summary>
    /// The ignore list as it is stored in its XML file.
    /// </summary>
    [XmlRoot("IgnoreList")]
    public class ScannerIgnoreList
    {
        /// <summary>
        /// Serializes as a Directories element holding Directory elements, each with a
        /// DirectoryPath attribute. This is the shape the tests write by hand.
        /// </summary>
        [XmlArrayItem("Directory")]
        public List<ScannerIgnoreListItem> Directories { get; set; } = new List<ScannerIgnoreListItem>();

        [XmlArrayItem("Language")]
        public List<LanguageIgnoreListItem> Languages { get; set; } = new List<LanguageIgnoreListItem>();
    }

    /// <summary>
    /// Keeps the ignore list in an XML file; a missing file reads as empty lists, and every change
    /// is written back at once.
    /// </summary>
    public class ScannerIgnoreListController : IScannerIgnoreListController
    {
        /// <summary>
        /// Built once and shared by every controller instance.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(ScannerIgnoreList));
        private readonly ScannerIgnoreListItemModelIntializer initializer = new ScannerIgnoreListItemModelIntializer();
        private readonly string ignoreListPath;
        /// <summary>
        /// Null until the first Load. After that it is the in-memory copy that every method reads
        /// and Save writes, so later changes made to the file by anything else are not seen.
        /// </summary>
        private ScannerIgnoreList ignoreList;

        public ScannerIgnoreListController(string ignoreListPath)
        {
            this.ignoreListPath = ignoreListPath;
        }

        public Task<IEnumerable<ScannerIgnoreListItemModel>> InitializeIgnoreListModels()
        {
            // ToList runs the Directory.Exists checks inside the task, not later when the caller
            // enumerates the result.
            return Task.Run<IEnumerable<ScannerIgnoreListItemModel>>(() => Load().Directories
                .Select(item => initializer.InitializeUserDefinedDirectory(new ScannerIgnoreListItemModel(), item))
                .ToList());
        }

        public Task<IEnumerable<LanguageIgnoreListItemModel>> InitializeLanguageIgnoreCloneListModels()
        {
            return Task.Run<IEnumerable<LanguageIgnoreListItemModel>>(() => Load().Languages
                .Select(item => new LanguageIgnoreListItemModel { LanguageIgnoreListItem = Copy(item) })
                .ToList());
        }

        public void AddToIgnoreList(string directoryPath)
        {
            Load().Directories.Add(new ScannerIgnoreListItem { DirectoryPath = directoryPath });
            Save();
        }

        /// <summary>
        /// Entries are matched by DirectoryPath, since the screen builds its own item for a folder it has just added.
        /// </summary>
        public void RemoveIgnoreListItemRange(IEnumerable<ScannerIgnoreListItem> scannerIgnoreListItems)
        {
            // Paths match as exact, case-sensitive strings: removing C:\Temp leaves an entry
            // stored as c:\temp.
            HashSet<string> directoryPaths = new HashSet<string>(scannerIgnoreListItems.Select(item => item.DirectoryPath));
            Load().Directories.RemoveAll(item => directoryPaths.Contains(item.DirectoryPath));
            Save();
        }

        public bool SaveLanguageIgnoreList(IList<LanguageIgnoreListItem> languageIgnoreListItems)
        {
            // Replaces the stored list outright, so any language left out of the argument is
            // dropped from the file.
            Load().Languages = languageIgnoreListItems.Select(Copy).ToList();
            return Save();
        }

        /// <summary>
        /// The list and the screen never share language entries, so the screen's ticks reach the file only when saved.
        /// </summary>
        private static LanguageIgnoreListItem Copy(LanguageIgnoreListItem item)
        {
            return new LanguageIgnoreListItem { Culture = item.Culture, IsChecked = item.IsChecked, IsEnabled = item.IsEnabled };
        }

        /// <summary>
        /// Must run before Save, which writes ignoreList as it stands. Each public method calls it
        /// first.
        /// </summary>
        private ScannerIgnoreList Load()
        {
            if (ignoreList == null)
            {
                ignoreList = new ScannerIgnoreList();
                if (File.Exists(ignoreListPath))
                {
                    using (FileStream stream = File.OpenRead(ignoreListPath))
                    {
                        ignoreList = (ScannerIgnoreList)Serializer.Deserialize(stream);
                    }
                }
            }

            return ignoreList;
        }

        private bool Save()
        {
            // A failed write, including a missing directory (DirectoryNotFoundException is an
            // IOException), returns false and keeps the change in the cache. Only
            // SaveLanguageIgnoreList passes the result on.
            try
            {
                // File.Create truncates an existing file, so the whole list is written afresh
                // rather than appended.
                using (FileStream stream = File.Create(ignoreListPath))
                {
                    Serializer.Serialize(stream, ignoreList);
                }

                return true;
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
