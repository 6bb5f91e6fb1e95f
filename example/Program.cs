/*
 * Runs the ignore list screen's jobs in a fixed order against one view model over a real file. It
 * adds a folder through the dialog, ticks and saves the first language, switches the UI to German,
 * then ticks and removes the first folder. Adding, saving and removing each write the file at
 * once, and the lists are printed between jobs.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Alvario.Modules.MyComputer.Core.IgnoreList;
using Alvario.Modules.MyComputer.ViewModel.IgnoreList;

namespace Alvario.Example
{
    /// <summary>
    /// Does the host program's part for the scan ignore list: prints what its view would show
    /// while running each of the screen's jobs once.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // With no argument the file sits beside the assembly holding IgnoreListViewModel; a
            // missing file starts as empty lists.
            string ignoreListPath = args.Length > 0
                ? args[0]
                : Path.Combine(Path.GetDirectoryName(typeof(IgnoreListViewModel).Assembly.Location), "IgnoreList.xml");
            IgnoreListViewModel viewModel = new IgnoreListViewModel(new ScannerIgnoreListController(ignoreListPath));
            PrintFolders(viewModel);
            PrintLanguages(viewModel);

            Console.WriteLine("Adding a folder: choose one in the dialog.");
            // Blocks while the folder dialog is open. Cancel leaves the list as it was, as the
            // tests check.
            viewModel.UploadIgnoreItemCommand.Execute(null);
            PrintFolders(viewModel);

            // With Take(1), this tick and the folder removal below do nothing when the list is
            // empty.
            foreach (LanguageIgnoreListItemViewModel language in viewModel.LanguageIgnoreItemsCollection.Take(1))
            {
                language.IsChecked = true;
            }

            viewModel.SaveLanguageIgnoreListCommand.Execute(null);
            Console.WriteLine("Saved the first language ticked.");
            PrintLanguages(viewModel);

            // The culture is set on this thread before OnLocalizationChanged, so the rebuilt
            // folder names read in German, as the tests expect.
            CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
            viewModel.OnLocalizationChanged();
            Console.WriteLine("Switched to German.");
            PrintFolders(viewModel);

            foreach (ScannerIgnoreListItemViewModel folder in viewModel.IgnoreItemsCollection.Take(1))
            {
                folder.IsSelectedForDelete = true;
            }

            Console.WriteLine($"Ticked the first folder; IsDeleteEnabled: {viewModel.IsDeleteEnabled}");
            viewModel.RemoveIgnoreItemsCommand.Execute(null);
            PrintFolders(viewModel);
            Console.WriteLine($"IsDeleteEnabled: {viewModel.IsDeleteEnabled}");
        }

        private static void PrintFolders(IgnoreListViewModel viewModel)
        {
            Console.WriteLine($"Folders ({viewModel.IgnoreItemsCollection.Count}):");
            foreach (ScannerIgnoreListItemViewModel folder in viewModel.IgnoreItemsCollection)
            {
                Console.WriteLine($"  {folder.Name} | {folder.Description}");
            }
        }

        private static void PrintLanguages(IgnoreListViewModel viewModel)
        {
            Console.WriteLine("Languages:");
            foreach (LanguageIgnoreListItemViewModel language in viewModel.LanguageIgnoreItemsCollection)
            {
                // An x marks a ticked language, one whose resources the scan skips.
                Console.WriteLine($"  {language.Name} [{(language.IsChecked ? "x" : " ")}]");
            }
        }
    }
}
