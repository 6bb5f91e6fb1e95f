namespace Alvario.Helpers
{
    /// <summary>
    /// One deleted autorun entry, as kept in the backup so that it tells what was removed.
    /// </summary>
    public class DeletedElementInfo
    {
        public string Name { get; set; }

        /// <summary>
        /// The command line or file that the entry started.
        /// </summary>
        public string Command { get; set; }

        /// <summary>
        /// Where the entry was registered: a registry key or a startup folder.
        /// </summary>
        public string Location { get; set; }
    }
}
