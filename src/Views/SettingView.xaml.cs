/*
 * Settings page that lets the user pick one of fifteen display languages and applies the choice at
 * once. Picking an entry builds a CultureInfo from its short name and points the resource strings
 * and the multilingual plugin at it. It also stores the name in secure storage and
 * App.Language_global, swaps the flag image, and refreshes this page's texts and the team names
 * held in App. OnAppearing redraws the flag from App.Language_global. The save button requests an
 * interstitial ad for the running platform and pops the page, and the handler attached in the
 * constructor shows the ad once it has loaded.
 */
using Dominoes_Scoring.Models;
using MarcTron.Plugin;
using Plugin.Multilingual;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using Dominoes_Scoring.Resources;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dominoes_Scoring.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingView : ContentPage
    {
        /// <summary>
        /// Fixed list bound to the picker; the order matters because the change handler maps
        /// SelectedIndex straight back into this collection.
        /// </summary>
        public ObservableCollection<Language> Languages { get;  }
        public SettingView()
        {
            InitializeComponent();

            // Each ShortName must be a culture name that CultureInfo accepts, and it should match
            // a case in ChangeFlag to get its own flag.
            Languages = new ObservableCollection<Language>
            {
                new Language { DisplayName = "English", ShortName = "en"},
                new Language { DisplayName = "Deutsche - German", ShortName = "de"},
                new Language { DisplayName = "Español - Spanish", ShortName = "es"},
                new Language { DisplayName = "Français - French", ShortName = "fr"},
                new Language { DisplayName = "Русский - Russian", ShortName = "ru"},
                new Language { DisplayName = "हिन्दी - Hindi", ShortName = "hi"},
                new Language { DisplayName = "Bahasa Indonesia - Indonesian", ShortName = "id"},
                new Language { DisplayName = "Italiana - Italian", ShortName = "it"},
                new Language { DisplayName = "Português - Portuguese", ShortName = "pt"},
                new Language { DisplayName = "中文 - Chinese (simplified)", ShortName = "zh-Hans"},
                new Language { DisplayName = "稱為傳統中文 - Chinese(Traditional)", ShortName = "zh-Hant"},
                new Language { DisplayName = "日本語 - Japanese", ShortName = "ja"},
                new Language { DisplayName = "한국어 - Korean", ShortName = "ko"},
                new Language { DisplayName = "Română - Romanian", ShortName = "ro"},
                new Language { DisplayName = "عربى - Arabic", ShortName = "ar"},
            };

            // The page is its own binding context, so the XAML can bind the picker to Languages.
            this.BindingContext = this;

            // This is subscribed after Languages is filled, since the handler indexes into it.
            PickerLanguages.SelectedIndexChanged += PickerLanguages_SelectedIndexChanged;

            // The ad is shown as soon as it loads, so btnSave_OnClicked only has to request the
            // load.
            CrossMTAdmob.Current.OnInterstitialLoaded += (sender, arg) =>
            {
                CrossMTAdmob.Current.ShowInterstitial();
            };
        }

        /// <summary>
        /// Maps a culture name to a bundled flag image; any name not listed, including "en", falls
        /// to the English flag. For example, "zh-Hant" gives "zhHant.png".
        /// </summary>
        private void ChangeFlag(string st)
        {

            switch (st)
            {
                case "ar":
                    imgFlag.Source = "ar.png";
                    break;
                case "de":
                    imgFlag.Source = "de.png";
                    break;
                case "es":
                    imgFlag.Source = "es.png";
                    break;
                case "fr":
                    imgFlag.Source = "fr.png";
                    break;
                case "hi":
                    imgFlag.Source = "hi.png";
                    break;
                case "id":
                    imgFlag.Source = "id.png";
                    break;
                case "it":
                    imgFlag.Source = "it.png";
                    break;
                case "ja":
                    imgFlag.Source = "ja.png";
                    break;
                case "ko":
                    imgFlag.Source = "ko.png";
                    break;
                case "pt":
                    imgFlag.Source = "pt.png"; // pt
                    break;
                case "ro":
                    imgFlag.Source = "ro.png";
                    break;
                case "ru":
                    imgFlag.Source = "ru.png";
                    break;
                case "zh-Hans":
                    imgFlag.Source = "zhHans.png"; //zh-Hans
                    break;
                case "zh-Hant":
                    imgFlag.Source = "zhHant.png"; //zh-Hant
                    break;
                default:
                    imgFlag.Source = "en.png";
                    break;
            }


        }

        private void PickerLanguages_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedLanguage = Languages[PickerLanguages.SelectedIndex];

            try
            {

                // An unknown name throws here, and the catch below reports it in an alert.
                var culture = new CultureInfo(selectedLanguage.ShortName);

                // Both the resource class and the plugin get the culture, so later lookups through
                // either return strings in the new language.
                AppResources.Culture = culture;
                CrossMultilingual.Current.CurrentCultureInfo = culture;

                // saveCulture is not awaited, so the steps below run while the storage write may
                // still be pending.
                saveCulture(culture);

                // Uses the culture just set rather than App.Language_global, which saveCulture
                // updates only after its write. For example, "de" gives CultureInfo("de").Name
                // "de", which maps to "de.png".
                ChangeFlag(AppResources.Culture.Name);

                // The team labels are copied into App statics, so they hold the text translated at
                // the time of this selection.
                App.UsName_global = AppResources.lblUs;
                App.ThemName_global = AppResources.lblThem;

                // The visible texts on this page are reset by hand, because they were set before
                // the culture changed.
                LabelTranslate.Text = AppResources.lblChgLanguage;

                btnSave.Text = AppResources.btnSave;
            }
            catch (Exception ex)
            {
                Application.Current.MainPage.DisplayAlert("PickerLanguages_SelectedIndexChanged", " --- " + ex, AppResources.msgOk);
            }
        }

        private async void btnSave_OnClicked(object sender, EventArgs e)
        {
            // These two checks pick the ad unit ID for the running platform; on any other platform
            // no ad is requested.
            if (Device.RuntimePlatform == Device.iOS)
            {
                CrossMTAdmob.Current.LoadInterstitial("YOUR_IOS_INTERSTITIAL_AD_UNIT_ID");
            }
            if (Device.RuntimePlatform == Device.Android)
            {
                CrossMTAdmob.Current.LoadInterstitial("YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID");
            }

            // The page is popped without waiting for the ad, because the language was already
            // applied and stored when it was picked.
            await Navigation.PopAsync();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Restores the flag from the last saved culture name, so reopening the page shows the
            // current language.
            ChangeFlag(App.Language_global);
        }

        private  async void saveCulture(CultureInfo culture)
        {
            try
            {
                // App.Language_global is set only after this write succeeds; if it fails, the
                // alert is shown and the global keeps its old value.
                await SecureStorage.SetAsync("store_language_domino",culture.Name);

                App.Language_global = culture.Name;
            }
            catch (Exception ex)
            {

                await Application.Current.MainPage.DisplayAlert(AppResources.msgError, AppResources.msg12 + " --- " + ex, AppResources.msgOk);

            }




        }

    }
    
}
