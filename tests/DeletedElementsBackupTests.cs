/*
 * Checks that a backup record of deleted autorun entries survives an XmlSerializer round trip
 * through a temporary file. The XML is first inspected for its element names, then read back and
 * compared field by field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;
using Alvario.Helpers;
using Alvario.Modules.Autorun.DeletedBackup;
using Xunit;

namespace Alvario.Tests
{
    public class DeletedElementsBackupTests
    {
        [Fact]
        public void BackupOfDeletedAutorunEntriesIsWrittenAndReadBackAsXml()
        {
            List<DeletedElementInfo> elements = new List<DeletedElementInfo>
            {
                new DeletedElementInfo { Name = "Updater", Command = @"C:\App\update.exe /silent", Location = @"HKCU\Software\Microsoft\Windows\CurrentVersion\Run" },
                new DeletedElementInfo { Name = "Helper", Command = @"C:\App\helper.lnk", Location = "Startup" },
            };
            DeletedElementsBackupRecord record = new DeletedElementsBackupRecord(elements);
            // Removing from the source list after the record is built must not reach the record.
            // Two elements are still expected, so the record keeps its own list.
            elements.RemoveAt(0);
            DeletedElementsBackupCollection collection = new DeletedElementsBackupCollection();
            collection.Items.Add(record);

            XmlSerializer serializer = new XmlSerializer(typeof(DeletedElementsBackupCollection));
            string path = Path.GetTempFileName();
            using (FileStream stream = File.Create(path))
            {
                serializer.Serialize(stream, collection);
            }

            // The expected shape is BackupData, then Records, then BackupRecord, which holds
            // CreationTime and a DeletedElements list of AutorunElement entries.
            XElement backupRecord = XDocument.Load(path).Element("BackupData").Element("Records").Element("BackupRecord");
            Assert.NotNull(backupRecord.Element("CreationTime"));
            Assert.Equal(2, backupRecord.Element("DeletedElements").Elements("AutorunElement").Count());

            DeletedElementsBackupCollection loaded;
            using (FileStream stream = File.OpenRead(path))
            {
                loaded = (DeletedElementsBackupCollection)serializer.Deserialize(stream);
            }

            File.Delete(path);
            DeletedElementsBackupRecord loadedRecord = Assert.Single(loaded.Items);
            // The time must come back exactly, so the form CreationTime is written in may not lose
            // precision.
            Assert.Equal(record.DeleteTransactionDateTime, loadedRecord.DeleteTransactionDateTime);
            Assert.Equal(2, loadedRecord.DeletedElements.Count);
            // Order is kept: the first element read back is the first one given.
            Assert.Equal("Updater", loadedRecord.DeletedElements[0].Name);
            Assert.Equal(@"C:\App\update.exe /silent", loadedRecord.DeletedElements[0].Command);
            Assert.Equal(@"HKCU\Software\Microsoft\Windows\CurrentVersion\Run", loadedRecord.DeletedElements[0].Location);
            Assert.Equal("Startup", loadedRecord.DeletedElements[1].Location);
            // A null list is refused when the record is built, not later when it is serialized.
            Assert.Throws<ArgumentNullException>(() => new DeletedElementsBackupRecord(null));
        }
    }
}
