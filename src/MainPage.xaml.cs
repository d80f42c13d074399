/*
 * Main menu page that localizes its four image buttons and close button, then starts a game, opens
 * saved history or opens settings. Both game buttons write the shared App fields (game type, side
 * names, empty subject, score of 100, fkey of 0) and empty the TeamGameModelTemp table before
 * creating and pushing BoardView, so those values are already set when that page is constructed.
 * The history button empties the same table before pushing ListRecordsPage. Images and text are
 * refreshed in OnAppearing rather than the constructor, so they are redone each time the page
 * shows.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using Dominoes_Scoring.Models;
using Dominoes_Scoring.Resources;
using Dominoes_Scoring.Views;
using SQLite;
using Xamarin.Forms;


namespace Dominoes_Scoring
{
    public partial class MainPage : ContentPage
    {
        public MainPage()
        {
            InitializeComponent ();
            
            //overwrite None of the OS
            if (Device.RuntimePlatform == Device.iOS)
            {
                // iOS and Android both get zero padding on every side; on any other platform this
                // constructor leaves Padding unchanged.
                Padding = new Thickness(0, 0, 0, 0);
            }

            if (Device.RuntimePlatform == Device.Android)
            {
                Padding = new Thickness(0, 0, 0,0);
            }

        }



        protected override void OnAppearing()
        {

            base.OnAppearing();

            // The CultureInfo constructor throws for a name it does not recognise. Its Name
            // property is what the image switch matches against, for example "fr" gives "fr" and
            // "Settings_fr.png", while "fr-FR" gives "fr-FR", which matches no case and falls to
            // the default images.
            var ci = new CultureInfo(App.Language_global);

            ChangeImages(ci.Name);

            // Because this runs on every appearance, a language changed while another page was on
            // top is applied when navigation returns here.
            btnClose.Text = AppResources.btnClose;


        }


        /// <summary>
        /// Starts a two-team game. The side labels come from AppResources in the current resource
        /// culture, and the remaining fields are reset so that no value from an earlier game
        /// carries over.
        /// </summary>
        private async void BtnTeamPartner_OnClicked(object sender, EventArgs e)
        {
            App.GameType_global = "Team Game";
            App.ThemName_global = AppResources.lblThem;
            App.UsName_global = AppResources.lblUs;
            App.Subject_global = "";
            // Each new game starts with 100 in this field, and the One & One handler sets the same
            // value.
            App.score_global = 100;
            App.fkey_global = 0;

            // CreateTable comes before DeleteAll so the delete has a table to act on even on the
            // first run, when the table may not exist yet. The using block disposes the connection
            // before navigation starts.
            using (SQLiteConnection conn = new SQLiteConnection(App.DatabaseLocation))
            {
                conn.CreateTable<TeamGameModelTemp>();
                conn.DeleteAll<TeamGameModelTemp>();
            }



            // The new board is pushed only after the globals are assigned and the table is
            // cleared, so it is constructed with those values already in place.
            await Navigation.PushAsync(new BoardView());

        }



        /// <summary>
        /// Same steps as the team handler, with a different game type string and the You and Me
        /// labels in place of Them and Us.
        /// </summary>
        private async void BtnOneAndOne_OnClicked(object sender, EventArgs e)
        {
            App.GameType_global = "One & One";
            App.ThemName_global = AppResources.lblYou;
            App.UsName_global = AppResources.lblMe;
            App.Subject_global = "";
            App.score_global = 100;
            App.fkey_global = 0;


            using (SQLiteConnection conn = new SQLiteConnection(App.DatabaseLocation))
            {
                conn.CreateTable<TeamGameModelTemp>();
                conn.DeleteAll<TeamGameModelTemp>();
            }



            await Navigation.PushAsync(new BoardView());


         }



        /// <summary>
        /// Clears the same temporary table as the game buttons before opening the history list. It
        /// leaves the App fields untouched.
        /// </summary>
        private async void ImgSaveHistory_OnClicked(object sender, EventArgs e)
        {
            using (SQLiteConnection conn = new SQLiteConnection(App.DatabaseLocation))
            {
                conn.CreateTable<TeamGameModelTemp>();
                conn.DeleteAll<TeamGameModelTemp>();
            }


            await Navigation.PushAsync(new ListRecordsPage());

        }



        private async void ImgSetting_OnClicked(object sender, EventArgs e)
        {

            // A new SettingView is created on every tap. Returning from it triggers OnAppearing
            // again.
            await Navigation.PushAsync( new SettingView());


        }



        private void BtnExist_OnClicked(object sender, EventArgs e)
        {
            // CloseMainWindow returns whether a close request could be sent, and the result is
            // discarded here.
            Process.GetCurrentProcess().CloseMainWindow();
        }

        /// <summary>
        /// Sets the four image sources from a culture name. Most cases append "_" and the name to
        /// the base file name, so "ja" gives "Team_ja.png".
        /// </summary>
        private void ChangeImages(String st)
        {
            // The match is on exact, case-sensitive strings, so a name must equal one of the cases
            // to get its own images.
            switch (st)
            {
                case "ar":
                    {
                        ImgSetting.Source = "Settings_" + st + ".png";
                        ImgSaveHistory.Source = "Save_" + st + ".png";
                        ImgTeamPartner.Source = "Team_" + st + ".png";
                        ImgOneAndOne.Source = "OneOne_" + st + ".png";
                        break;
                    }

                case "de":
                    {
                        ImgSetting.Source = "Settings_" + st + ".png";
                        ImgSaveHistory.Source = "Save_" + st + ".png";
                        ImgTeamPartner.Source = "Team_" + st + ".png";
                        ImgOneAndOne.Source = "OneOne_" + st + ".png";
                        break;
                    }

                case "es":
                    {
                        ImgSetting.Source = "Settings_" + st + ".png";
                        ImgSaveHistory.Source = "Save_" + st + ".png";
                        ImgTeamPartner.Source = "Team_" + st + ".png";
                        ImgOneAndOne.Source = "OneOne_" + st + ".png";
                        break;
                    }

                // English uses the unsuffixed base files, which are the same ones the default case
                // uses.
                case "en":
                    {
                        ImgSetting.Source = "Settings.png";
                        ImgSaveHistory.Source = "Save.png";
                        ImgTeamPartner.Source = "Team.png";
                        ImgOneAndOne.Source = "OneOne.png";
                        break;
                    }

                case "fr":
                    {
                        ImgSetting.Source = "Settings_" + st + ".png";
                        ImgSaveHistory.Source = "Save_" + st + ".png";
                        ImgTeamPartner.Source = "Team_" + st + ".png";
                        ImgOneAndOne.Source = "OneOne_" + st + ".png";
                        break;
                    }

                case "hi":
                    {
                        ImgSetting.Source = "Settings_" + st + ".png";
                        ImgSaveHistory.Source = "Save_" + st + ".png";
                        ImgTeamPartner.Source = "Team_" + st + ".png";
                        ImgOneAndOne.Source = "OneOne_" + st + ".png";
                        break;
                    }

                case "id":
                    {
                        ImgSetting.Source = "Settings_" + st + ".png";
                        ImgSaveHistory.Source = "Save_" + st + ".png";
                        ImgTeamPartner.Source = "Team_" + st + ".png";
                        ImgOneAndOne.Source = "OneOne_" + st + ".png";
                        break;
                    }

                case "it":
                    {
                        ImgSetting.Source = "Settings_" + st + ".png";
                        ImgSaveHistory.Source = "Save_" + st + ".png";
                        ImgTeamPartner.Source = "Team_" + st + ".png";
                        ImgOneAndOne.Source = "OneOne_" + st + ".png";
                        break;
                    }

                case "ja":
                    {
                        ImgSetting.Source = "Settings_" + st + ".png";
                        ImgSaveHistory.Source = "Save_" + st + ".png";
                        ImgTeamPartner.Source = "Team_" + st + ".png";
                        ImgOneAndOne.Source = "OneOne_" + st + ".png";
                        break;
                    }

                case "ko":
                    {
                        ImgSetting.Source = "Settings_" + st + ".png";
                        ImgSaveHistory.Source = "Save_" + st + ".png";
                        ImgTeamPartner.Source = "Team_" + st + ".png";
                        ImgOneAndOne.Source = "OneOne_" + st + ".png";
                        break;
                    }

                case "pt":
                    {
                        ImgSetting.Source = "Settings_" + st + ".png";
                        ImgSaveHistory.Source = "Save_" + st + ".png";
                        ImgTeamPartner.Source = "Team_" + st + ".png";
                        ImgOneAndOne.Source = "OneOne_" + st + ".png";
                        break;
                    }

                case "ro":
                    {
                        ImgSetting.Source = "Settings_" + st + ".png";
                        ImgSaveHistory.Source = "Save_" + st + ".png";
                        ImgTeamPartner.Source = "Team_" + st + ".png";
                        ImgOneAndOne.Source = "OneOne_" + st + ".png";
                        break;
                    }

                case "ru":
                    {
                        ImgSetting.Source = "Settings_" + st + ".png";
                        ImgSaveHistory.Source = "Save_" + st + ".png";
                        ImgTeamPartner.Source = "Team_" + st + ".png";
                        ImgOneAndOne.Source = "OneOne_" + st + ".png";
                        break;
                    }

                // For the Chinese scripts the file names drop the hyphen, so "zh-Hans" maps to
                // "Settings_zhHans.png" rather than being built from st.
                case "zh-Hans":
                    {
                        ImgSetting.Source = "Settings_zhHans.png";
                        ImgSaveHistory.Source = "Save_zhHans.png";
                        ImgTeamPartner.Source = "Team_zhHans.png";
                        ImgOneAndOne.Source = "OneOne_zhHans.png";
                        break;
                    }

                case "zh-Hant":
                    {
                        ImgSetting.Source = "Settings_zhHant.png";
                        ImgSaveHistory.Source = "Save_zhHant.png";
                        ImgTeamPartner.Source = "Team_zhHant.png";
                        ImgOneAndOne.Source = "OneOne_zhHant.png";
                        break;
                    }

                // Any name not listed, including regional forms such as "de-DE" or "en-US", gets
                // the English base images.
                default:
                    {
                        ImgSetting.Source = "Settings.png";
                        ImgSaveHistory.Source = "Save.png";
                        ImgTeamPartner.Source = "Team.png";
                        ImgOneAndOne.Source = "OneOne.png";
                        break;
                    }
            }
        }
    }
}
