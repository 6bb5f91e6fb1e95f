namespace Alvario.Infrastructure.LocalizationUtilities
{
    /// <summary>
    /// One part of a displayed text: a translation key when CanLocalization is set, else shown as it is.
    /// </summary>
    public class LocalizationPropertyItem
    {
        public string Value { get; set; }

        public bool CanLocalization { get; set; }
    }
}
