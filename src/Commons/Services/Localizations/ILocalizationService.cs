/*
 * Reads and sets the current language. Listeners subscribe to LanguageChanged through the handler
 * delegate declared here.
 */
using Commons.Locale;
using Commons.Events;
namespace Commons.Services.Localizations
{
    public delegate void LanguageChangedHandler(object sender, LanguageChangedEventArgs args);

    public interface ILocalizationService
    {
        event LanguageChangedHandler LanguageChanged;

        LangEnum GetLanguage();

        void SetLanguage(LangEnum newLanguage);
    }
}
