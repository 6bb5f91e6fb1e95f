/*
 * Holds backup data for deleted autorun elements in an XML-serializable form: a collection of
 * records, each with a creation time and the elements removed together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alvario.Helpers;
using System.Xml.Serialization;

namespace Alvario.Modules.Autorun.DeletedBackup
{
    [Serializable]
    public class DeletedElementsBackupRecord
    {
        /// <summary>
        /// XmlSerializer needs a parameterless constructor; DeletedElements stays null here until
        /// it is set.
        /// </summary>
        public DeletedElementsBackupRecord()
        {
        }

        public DeletedElementsBackupRecord(IEnumerable<DeletedElementInfo> deletedElements)
        {
            DeleteTransactionDateTime = DateTime.Now;
            // ToList takes a snapshot of the sequence, so later changes to the source do not
            // affect the record.
            DeletedElements = deletedElements.ToList();
        }

        [XmlElement("CreationTime")]
        public DateTime DeleteTransactionDateTime { get; set; }

        [XmlArray("DeletedElements")]
        [XmlArrayItem("AutorunElement")]
        public List<DeletedElementInfo> DeletedElements { get; set; }
    }

    [XmlRoot(ElementName = "BackupData")]
    public class DeletedElementsBackupCollection
    {
        public DeletedElementsBackupCollection()
        {
            // Starts empty so records can be added without a null check.
            Items = new List<DeletedElementsBackupRecord>();
        }

        [XmlArray("Records")]
        [XmlArrayItem("BackupRecord")]
        public List<DeletedElementsBackupRecord> Items { get; set; }
    }
}
