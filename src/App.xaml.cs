/*
 * Boots the dominoes scoring app: the constructor prepares the local database, applies a UI
 * culture and picks the first page. Shared settings such as team names, the language name and
 * LastNumber live in static fields that other pages can read. GetLanguangeStore loads the language
 * saved in secure storage, or falls back to en-US and flags a first entrance, which opens the
 * first-entrance settings page instead of the main page. OnStart hooks the ad failure event and
 * restores or seeds LastNumber from secure storage.
 */
using System;
using Xamarin.Forms;
using Dominoes_Scoring.Resources;
using System.Globalization;
using Plugin.Multilingual;
using Xamarin.Essentials;
using MarcTron.Plugin;

namespace Dominoes_Scoring
{

    public partial class App : Application
    {
        public static int score_global = 100;
        public static string UsName_global = "Us";
        public static string ThemName_global = "Them";
        public static string GameType_global = string.Empty;
        public static int LastNumber = 0;
        public static int fkey_global = 0;
        public static string Subject_global = string.Empty;
        public static bool AdsFlag = false;
        public static int AdsCount = 1;
        public static string DatabaseLocation = string.Empty;
        public static string Language_global = string.Empty;
        /// <summary>
        /// Set by GetLanguangeStore when no language is stored; the constructor reads it to choose
        /// between the first-entrance settings page and MainPage.
        /// </summary>
        static bool firstVal = false;
        /// <summary>
        /// Startup order matters: tables must exist before the seeding and cleanup steps run, and
        /// the unfinished game's table is emptied on every launch so no half-played board survives
        /// a restart; saved games are kept.
        /// </summary>
        public App()
        {
            InitializeComponent();            
            CreateDatabase();
            BasicRowInsertionsTemp();
            BasicRowInsertionsPlayers();
            InsterSampleDateTemp();


            CleanTeamGame();
            CleanAddTeamGame();

            appVersion = VersionTracking.CurrentVersion;

            // The device culture is applied first as a default; GetLanguangeStore then replaces it
            // with the stored language or en-US.
            AppResources.Culture = CrossMultilingual.Current.DeviceCultureInfo;
            GetLanguangeStore();
            if (firstVal)
            {
                MainPage = new NavigationPage(new Views.FirstEntranceSettingView());
            }
            else
            {
                MainPage = new NavigationPage(new MainPage());
            }
        }

        protected async void GetLanguangeStore()
        {
            try
            {
                var LanguageIs = await SecureStorage.GetAsync("store_language_domino");


                // A missing or empty value counts as no saved language. In that case UsName_global
                // and ThemName_global keep their field defaults "Us" and "Them" rather than
                // localized labels.
                if (string.IsNullOrEmpty(LanguageIs))
                {
                    //Value does not exist, run first entrance and set to english en-US
                    firstVal = true;
                    var culture = new CultureInfo("en-US");
                    AppResources.Culture = culture;
                    CrossMultilingual.Current.CurrentCultureInfo = culture;
                    Language_global = culture.Name;

                }
                else
                {
                    //regular entrance
                    firstVal = false;
                    var culture = new CultureInfo(LanguageIs);
                    AppResources.Culture = culture;
                    CrossMultilingual.Current.CurrentCultureInfo = culture;
                    Language_global = culture.Name;
                    // Team names are read from the resources of the culture just set, so they
                    // match the stored language.
                    UsName_global = AppResources.lblUs;
                    ThemName_global = AppResources.lblThem;
                }
            }
            catch (Exception e)
            {
                // Failures from secure storage, or a stored name that CultureInfo rejects by
                // throwing, are shown with the exception text appended.
                await Application.Current.MainPage.DisplayAlert(AppResources.msgError, AppResources.msgErrorLoandingLanguage + e.ToString(), AppResources.msgOk);
            }
        }
        /// <summary>
        /// This method deletes the stored language and pin so the first entrance setup runs again
        /// </summary>
        protected async void DeleteLanguage()
        {
            #region delete language
            var LanguageIs = await SecureStorage.GetAsync("store_language_domino");

            if (!string.IsNullOrEmpty(LanguageIs))
            {
                SecureStorage.Remove("store_language_domino");

            }
            #endregion
            #region delete pin
            // The pin key is cleared as well, again only when a value is present.
            var checkPin = await SecureStorage.GetAsync("oauth_pin");

            if (!string.IsNullOrEmpty(checkPin))
            {
                SecureStorage.Remove("oauth_pin");
            }

            #endregion
        }

        protected override async void OnStart()
        {
            // Each failed interstitial load sets AdsError; nothing in this method resets it.
            CrossMTAdmob.Current.OnInterstitialFailedToLoad += (sender, e) =>
            {
                AdsError = true;
            };

            try
            {
                var tokenFromSecureStorage = await SecureStorage.GetAsync("LastNumer_Token");
                // With no stored token, LastNumber goes from its default 0 to 1 and "1" is saved;
                // later starts parse that saved value back instead of incrementing.
                if (string.IsNullOrEmpty(tokenFromSecureStorage))
                {
                    LastNumber = LastNumber + 1;
                    await SecureStorage.SetAsync("LastNumer_Token", LastNumber.ToString());
                }
                else
                {
                    // A stored value that is not an integer makes int.Parse throw, which is caught
                    // below and shown as an alert.
                    LastNumber = int.Parse(tokenFromSecureStorage);
                }
            }
            catch (Exception e)
            {
                await Application.Current.MainPage.DisplayAlert(AppResources.msgError, AppResources.msgErrorWithSecureStorage + e.ToString(), AppResources.msgOk);
            }
        }

        /// <summary>
        /// Nothing is saved on sleep or restored on resume.
        /// </summary>
        protected override void OnSleep()
        {
        }
        protected override void OnResume()
        {
        }
    }
}
