namespace Alvario.Modules.MyComputer.ViewModel.IgnoreList
{
    public interface IIgnoreListViewModel
    {
        /// <summary>
        /// Called by the program when the user switches the language.
        /// </summary>
        void OnLocalizationChanged();
    }
}
