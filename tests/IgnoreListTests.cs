/*
 * Tests the ignore list screen end to end over a real XML file, in a fresh temporary folder for
 * each test. The tests cover opening, removing ticked folders, adding through the folder dialog,
 * saving language ticks and switching language. Each test checks the screen and then what the file
 * or a newly built view model holds. xUnit makes a new instance for each test, so the constructor
 * and Dispose run around every test.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Alvario.Infrastructure.MyComputer.FlashScanner.IgnoreList;
using Alvario.Modules.MyComputer.Core.IgnoreList;
using Alvario.Modules.MyComputer.ViewModel.IgnoreList;
using Xunit;

namespace Alvario.Tests
{
    public class IgnoreListTests : IDisposable
    {
        /// <summary>
        /// Only kept and removed are created inside this folder, so any other name listed in the
        /// file is a folder that does not exist.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string ignoreListPath;

        public IgnoreListTests()
        {
            Directory.CreateDirectory(Path.Combine(folder, "kept"));
            Directory.CreateDirectory(Path.Combine(folder, "removed"));
            ignoreListPath = Path.Combine(folder, "IgnoreList.xml");
            // Set at the start of each test so the translated word Folder reads in English,
            // whatever the machine's culture and whatever an earlier test switched to.
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void OpeningShowsExistingFoldersAndEveryLanguage()
        {
            WriteIgnoreList(new[] { "kept", "gone" }, "<Language Culture=\"en\" IsChecked=\"true\" IsEnabled=\"true\" /><Language Culture=\"de\" IsChecked=\"false\" IsEnabled=\"false\" />");

            IgnoreListViewModel viewModel = CreateViewModel();

            // The file lists kept and gone, but gone was never created, so a single item means
            // missing folders are left off the screen.
            ScannerIgnoreListItemViewModel item = Assert.Single(viewModel.IgnoreItemsCollection);
            // The name is the translated Folder, a space, then the path.
            Assert.Equal("Folder " + Path.Combine(folder, "kept"), item.Name);
            Assert.Equal(Path.Combine(folder, "kept"), item.Description);
            // Every language is shown in file order, including a disabled one, with its tick as
            // stored.
            Assert.Equal(new[] { "en", "de" }, viewModel.LanguageIgnoreItemsCollection.Select(language => language.Name));
            Assert.Equal(new[] { true, false }, viewModel.LanguageIgnoreItemsCollection.Select(language => language.IsChecked));
            Assert.False(viewModel.LanguageIgnoreItemsCollection[1].IsEnabled);

            File.Delete(ignoreListPath);
            IgnoreListViewModel empty = CreateViewModel();
            Assert.Empty(empty.IgnoreItemsCollection);
            Assert.Empty(empty.LanguageIgnoreItemsCollection);
        }

        [Fact]
        public void TickedFoldersAreRemovedFromScreenAndFile()
        {
            WriteIgnoreList(new[] { "kept", "removed" }, "<Language Culture=\"en\" IsChecked=\"false\" IsEnabled=\"true\" />");
            IgnoreListViewModel viewModel = CreateViewModel();
            // This tick is never saved. It shows below that the removal's write leaves the
            // languages as stored.
            viewModel.LanguageIgnoreItemsCollection[0].IsChecked = true;

            viewModel.IgnoreItemsCollection[1].IsSelectedForDelete = true;
            Assert.True(viewModel.IsDeleteEnabled);
            viewModel.RemoveIgnoreItemsCommand.Execute(null);

            // Only the ticked second folder goes. The delete state follows the ticks and turns off
            // once nothing is ticked.
            Assert.Equal(Path.Combine(folder, "kept"), Assert.Single(viewModel.IgnoreItemsCollection).ScannerIgnoreListItem.DirectoryPath);
            Assert.False(viewModel.IsDeleteEnabled);
            Assert.Contains(Path.Combine(folder, "kept"), File.ReadAllText(ignoreListPath));
            Assert.DoesNotContain(Path.Combine(folder, "removed"), File.ReadAllText(ignoreListPath));
            Assert.False(CreateViewModel().LanguageIgnoreItemsCollection[0].IsChecked);
        }

        [Fact]
        public void FolderChosenInTheDialogIsAddedAndCancelChangesNothing()
        {
            IgnoreListViewModel viewModel = CreateViewModel();
            string personal = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // Set up before Execute because the dialog blocks. The answer picks the Personal node
            // under the tree's first node and clicks OK.
            AnswerDialog(dialog =>
            {
                TreeView tree = dialog.Controls.OfType<TreeView>().Single();
                tree.Nodes[0].Expand();
                tree.SelectedNode = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(node => node.Text == "Personal");
                return "OK";
            });
            viewModel.UploadIgnoreItemCommand.Execute(null);

            Assert.Equal(personal, Assert.Single(viewModel.IgnoreItemsCollection).ScannerIgnoreListItem.DirectoryPath);
            Assert.Contains(personal, File.ReadAllText(ignoreListPath));

            // Cancel must add nothing, either on screen or in the file.
            AnswerDialog(dialog => "Cancel");
            viewModel.UploadIgnoreItemCommand.Execute(null);

            Assert.Single(viewModel.IgnoreItemsCollection);
            Assert.Single(CreateViewModel().IgnoreItemsCollection);
        }

        [Fact]
        public void SavedLanguageTicksReachTheFile()
        {
            WriteIgnoreList(new string[0], "<Language Culture=\"en\" IsChecked=\"false\" IsEnabled=\"true\" /><Language Culture=\"de\" IsChecked=\"false\" IsEnabled=\"true\" />");
            IgnoreListViewModel viewModel = CreateViewModel();

            viewModel.LanguageIgnoreItemsCollection[1].IsChecked = true;
            // The tick marks the item as changed on screen, but a fresh view model still reads
            // false until the save.
            Assert.True(viewModel.LanguageIgnoreItemsCollection[1].WasChanged());
            Assert.False(CreateViewModel().LanguageIgnoreItemsCollection[1].IsChecked);
            viewModel.SaveLanguageIgnoreListCommand.Execute(null);

            // Removing with nothing ticked still rewrites the file, yet the unsaved untick does
            // not reach it, which gives false, true.
            viewModel.LanguageIgnoreItemsCollection[1].IsChecked = false;
            viewModel.RemoveIgnoreItemsCommand.Execute(null);
            Assert.Equal(new[] { false, true }, CreateViewModel().LanguageIgnoreItemsCollection.Select(language => language.IsChecked));
            // The directory does not exist, so the write throws an IOException and the save
            // reports false.
            ScannerIgnoreListController unwritable = new ScannerIgnoreListController(Path.Combine(folder, "missing", "IgnoreList.xml"));
            Assert.False(unwritable.SaveLanguageIgnoreList(new List<LanguageIgnoreListItem>()));
        }

        [Fact]
        public void LanguageSwitchTranslatesFolderNames()
        {
            WriteIgnoreList(new[] { "kept" }, string.Empty);
            IIgnoreListViewModel viewModel = CreateViewModel();

            // The new culture shows on screen only after OnLocalizationChanged, and then the
            // folder name reads Ordner.
            CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
            viewModel.OnLocalizationChanged();

            Assert.Equal("Ordner " + Path.Combine(folder, "kept"), ((IgnoreListViewModel)viewModel).IgnoreItemsCollection.Single().Name);
        }

        private IgnoreListViewModel CreateViewModel()
        {
            return new IgnoreListViewModel(new ScannerIgnoreListController(ignoreListPath));
        }

        private void WriteIgnoreList(string[] folderNames, string languages)
        {
            // Builds the XML in the shape ScannerIgnoreList reads. Names are pasted in as they
            // are, so they must hold no characters that XML would need escaped.
            string directories = string.Concat(folderNames.Select(name => "<Directory DirectoryPath=\"" + Path.Combine(folder, name) + "\" />"));
            File.WriteAllText(ignoreListPath, "<IgnoreList><Directories>" + directories + "</Directories><Languages>" + languages + "</Languages></IgnoreList>");
        }

        /// <summary>
        /// Plays the user's part once the dialog is open: answer makes the choice and names the button to click.
        /// </summary>
        private static void AnswerDialog(Func<Form, string> answer)
        {
            // A Windows Forms timer ticks through the message loop, so it still fires while the
            // modal dialog runs its own loop. It polls every 100 ms until a form is open.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                if (Application.OpenForms.Count == 0)
                {
                    return;
                }

                // Disposing stops the timer, so the answer is given once.
                timer.Dispose();
                Form dialog = Application.OpenForms[0];
                string buttonText = answer(dialog);
                // Single throws unless exactly one button has that text.
                dialog.Controls.OfType<Button>().Single(button => button.Text == buttonText).PerformClick();
            };
            timer.Start();
        }
    }
}
