using System.Globalization;
using System.Resources;

namespace Alvario.Modules.Language.Managers
{
    /// <summary>
    /// Translates keys into the current UI culture from the TranslationManager string resources.
    /// </summary>
    public class TranslationManager
    {
        private readonly ResourceManager resourceManager = new ResourceManager(typeof(TranslationManager));

        public static TranslationManager Instance { get; } = new TranslationManager();

        public string Translate(string key)
        {
            return resourceManager.GetString(key, CultureInfo.CurrentUICulture);
        }
    }
}
