/*
 * A first-run page where the user picks an app language from a fixed list. Each pick applies that
 * culture to the resource strings and the multilingual plugin, stores its name in secure storage,
 * swaps the flag image, re-translates the visible texts and reveals the save button. Tapping save
 * starts loading an interstitial ad for the current platform, and the handler registered in the
 * constructor shows the ad once it loads. It then refreshes the global team names and opens the
 * main page.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using Dominoes_Scoring.Models;
using Dominoes_Scoring.Resources;
using Plugin.Multilingual;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dominoes_Scoring.Views {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FirstEntranceSettingView : ContentPage {

		/// <summary>
		/// The picker's items, bound through this page as binding context; the picker's selected
		/// index is used directly as an index into this list.
		/// </summary>
		public ObservableCollection<Language> Languages { get; }

		public FirstEntranceSettingView () {
			InitializeComponent ();
			// Hidden until a language pick has been applied without error.
			btnSave.IsVisible = false;
			Languages = new ObservableCollection<Language> {
				new Language() { DisplayName = "English", ShortName = "en" },
				new Language() { DisplayName = "Deutsche - German", ShortName = "de" },
				new Language() { DisplayName = "Español - Spanish", ShortName = "es" },
				new Language() { DisplayName = "Français - French", ShortName = "fr" },
				new Language() { DisplayName = "Русский - Russian", ShortName = "ru" },
				new Language() { DisplayName = "हिन्दी - Hindi", ShortName = "hi" },
				new Language() { DisplayName = "Bahasa Indonesia - Indonesian", ShortName = "id" },
				new Language() { DisplayName = "Italiana - Italian", ShortName = "it" },
				new Language() { DisplayName = "Português - Portuguese", ShortName = "pt" },
				new Language() { DisplayName = "中文 - Chinese (simplified)", ShortName = "zh-Hans" },
				new Language() { DisplayName = "稱為傳統中文 - Chinese(Traditional)", ShortName = "zh-Hant" },
				new Language() { DisplayName = "日本語 - Japanese", ShortName = "ja" },
				new Language() { DisplayName = "한국어 - Korean", ShortName = "ko" },
				new Language() { DisplayName = "Română - Romanian", ShortName = "ro" },
				new Language() { DisplayName = "عربى - Arabic", ShortName = "ar" },
			};
			BindingContext = this;
			PickerLanguages.SelectedIndexChanged += PickerLanguages_SelectedIndexChanged;
            // Shows the interstitial as soon as it finishes loading, so the load started in
            // btnSave_OnClicked ends in the ad being displayed.
            MarcTron.Plugin.CrossMTAdmob.Current.OnInterstitialLoaded += (sender, e) => MarcTron.Plugin.CrossMTAdmob.Current.ShowInterstitial();
        }

		/// <summary>
		/// Maps a culture name to a flag image by exact match, so "pt" gets pt.png but "pt-BR"
		/// falls to the default en.png. The zh-Hans and zh-Hant files drop the hyphen.
		/// </summary>
		private void ChangeFlag(string st) {
			switch (st) {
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
					imgFlag.Source = "pt.png";
					break;
				case "ro":
					imgFlag.Source = "ro.png";
					break;
				case "ru":
					imgFlag.Source = "ru.png";
					break;
				case "zh-Hans":
					imgFlag.Source = "zhHans.png";
					break;
				case "zh-Hant":
					imgFlag.Source = "zhHant.png";
					break;
				default:
					imgFlag.Source = "en.png";
					break;
			}
		}

		private void PickerLanguages_SelectedIndexChanged (object sender, EventArgs e) {
			// The picker lists the entries in the same order as Languages, so the selected index
			// identifies the chosen entry.
			var selectedLang = Languages[PickerLanguages.SelectedIndex];
			try {
				// For the short names listed, the culture's Name equals the short name, for
				// example "zh-Hant", which is the form ChangeFlag and saveCulture expect.
				var cultureInfo = new CultureInfo(selectedLang.ShortName);
				AppResources.Culture = cultureInfo;
				CrossMultilingual.Current.CurrentCultureInfo = cultureInfo;
                // saveCulture is async void and is not awaited, so the rest of this handler runs
                // before the storage write finishes.
                saveCulture(cultureInfo);
                ChangeFlag(cultureInfo.Name);
				// These are read after AppResources.Culture changes, so the team names come from
				// the newly chosen language.
				App.UsName_global = AppResources.lblUs;
				App.ThemName_global = AppResources.lblThem;
                LabelTranslate.Text = AppResources.lblChgLanguage;
                btnSave.Text = AppResources.btnSave;
                btnSave.IsVisible = true;
            } catch (Exception ex) {
                Application.Current.MainPage.DisplayAlert("PickerLanguages_SelectedIndexChanged", " --- " + ex.ToString(), AppResources.msgOk);
            }
		}

		protected override void OnAppearing() {
			base.OnAppearing();
            // Shows the flag of the language held in App.Language_global. Any other value,
            // including null, gives the English flag.
            ChangeFlag(App.Language_global);
		}


        private async void saveCulture(CultureInfo culture)
        {
            try
            {
                await SecureStorage.SetAsync("store_language_domino", culture.Name);
                // App.Language_global is updated only after the write to secure storage has
                // succeeded.
                App.Language_global = culture.Name;
            }
            catch (Exception ex)
            {
                await Application.Current.MainPage.DisplayAlert(AppResources.msgError, AppResources.msg12 + " --- " + ex.ToString(), AppResources.msgOk);
            }
        }


        private async void btnSave_OnClicked(object sender, EventArgs e)
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                MarcTron.Plugin.CrossMTAdmob.Current.LoadInterstitial("YOUR_ADMOB_IOS_INTERSTITIAL_UNIT_ID");
            }
            if (Device.RuntimePlatform == Device.Android)
            {
                MarcTron.Plugin.CrossMTAdmob.Current.LoadInterstitial("YOUR_ADMOB_ANDROID_INTERSTITIAL_UNIT_ID");
            }
            App.UsName_global = AppResources.lblUs;
            App.ThemName_global = AppResources.lblThem;
            // PushAsync leaves this page on the navigation stack beneath the main page.
            await Navigation.PushAsync(new MainPage());
        }
    }
}
