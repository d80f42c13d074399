/*
 * A popup page for entering one round's points for the "us" and "them" sides. When Add is pressed
 * it checks both entries and stores a TeamGameModelTemp row in the SQLite database at
 * App.DatabaseLocation. It then closes itself and sends "OnCategoryCreated" through
 * MessagingCenter. The round's game details come from the first stored row if there is one,
 * otherwise from App globals. The entry handlers zero the opposite side on completion and clear an
 * entry when it gains focus.
 */
using System;
using System.Linq;
using SQLite;
using Dominoes_Scoring.ViewModels;
using Dominoes_Scoring.Models;
using Dominoes_Scoring.Resources;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dominoes_Scoring.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AddScoreTeamGamePopop : Rg.Plugins.Popup.Pages.PopupPage
	{
		#region Constructor
		TeamGameViewModel teamGameViewModel;

		public AddScoreTeamGamePopop ()
		{
			InitializeComponent();
            teamGameViewModel = new TeamGameViewModel();
		}

        private void BtnClosePopop_OnClicked(object sender, EventArgs e)
        {
        }

        #endregion

        #region Add and Cancel Button

        private async void BtnAddScorePopop_OnClicked(object sender, EventArgs e)
        {
            int us;
            // TryParse fails on empty or non-numeric text but accepts a sign, so "-5" parses and
            // only the `< 0` checks below reject it.
            bool isUsUnsignedIntNumber = Int32.TryParse(etyUs.Text, out us);
            int them;
            bool isThemUnsignedIntNumber = Int32.TryParse(etyThem.Text, out them);

            if (!isUsUnsignedIntNumber || us < 0 || !isThemUnsignedIntNumber || them < 0)
            {
                await DisplayAlert(AppResources.msgWrongEnt, AppResources.msgPleaseValidNum, AppResources.msgOk);
            }
            else
            {
                using (SQLiteConnection conn = new SQLiteConnection(App.DatabaseLocation, true))
                {
                    // Makes sure the table exists before it is queried, so the first round of a
                    // game can be read and inserted.
                    conn.CreateTable<TeamGameModelTemp>();
                    var rounds = conn.Table<TeamGameModelTemp>().ToList();
                    int fkey = App.fkey_global;
                    string themName = App.ThemName_global;
                    string usName = App.UsName_global;
                    int scoreLimit = 100;
                    string gameType = App.GameType_global;

                    string subject = App.Subject_global;

                    string CreateDate = String.Empty;

                    // The first stored row supplies the names, score limit, game type, key,
                    // subject and date, so every later round copies the first one's details. With
                    // no rows, the App globals are used, with a limit of 100 and an empty date.
                    if (rounds.Count > 0)
                    {
                        usName = rounds[0].UsName;
                        themName = rounds[0].ThemName;
                        scoreLimit = rounds[0].ScoreLimit;
                        gameType = rounds[0].GameType;
                        fkey = rounds[0].FKey;
                        subject = rounds[0].Subject;
                        CreateDate = rounds[0].createDate;
                    }

                    // Both texts passed the TryParse checks above, so these Parse calls get the
                    // same numbers.
                    TeamGameModelTemp newTeamGame = new TeamGameModelTemp
                    {
                        ThemValue = Int32.Parse(etyThem.Text),
                        UsValue = Int32.Parse(etyUs.Text),
                        ThemName = themName,
                        UsName = usName,
                        ScoreLimit = scoreLimit,
                        GameType = gameType,
                        FKey = fkey,
                        createDate = CreateDate,
                        Subject = subject

                    };

                    // Insert returns the number of rows added. A result of zero or less shows the
                    // error alert, but the popup still closes afterwards.
                    if (conn.Insert(newTeamGame) <= 0)
                    {
                        await DisplayAlert(AppResources.msgError, AppResources.msgRecordNotSave, AppResources.msgOk);
                    }
                }

                //Show Ads on score page
                App.AdsFlag = true;

                await PopupNavigation.Instance.PopAsync(true);

                // Sent only after the popup has been popped, so subscribers handle it once the
                // page is gone.
                Xamarin.Forms.MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "OnCategoryCreated");
            }


        }

        private void BtnCancelScorePopop_OnClicked(object sender, EventArgs e)
        {
            PopupNavigation.Instance.PopAsync(true);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();


            // The labels show the global team names each time the page appears, not the names
            // stored in the rows.
            lblThem.Text = App.ThemName_global;
            lblUs.Text = App.UsName_global;
            lblHeaderAddPoints.Text = AppResources.btnAddPoints;

            // Localization
            etyThem.Placeholder = AppResources.btnAddPoints;
            etyUs.Placeholder = AppResources.btnAddPoints;
            btnAddScorePopop.Text = AppResources.btnAdd;
            btnCancelScorePopop.Text = AppResources.btnCancel;

        }

        #endregion


        #region Entry Controls

        private void EtyUs_OnCompleted(object sender, EventArgs e)
        {
            // Completing a nonzero "us" value zeroes "them", so a round normally scores for one
            // side; for example, "25" sets "them" to "0". Entering "0" leaves the other side as it
            // is.
            if (etyUs.Text != "0")
            {
                etyThem.Text = "0";
            }

        }

        private void EtyThem_OnCompleted(object sender, EventArgs e)
        {
            if (etyThem.Text != "0")
            {
                etyUs.Text = "0";
            }
        }

        private void EtyUs_OnFocused(object sender, FocusEventArgs e)
        {
            // Focusing wipes any earlier value, so the user always types a fresh number.
            etyUs.Text = "";
        }

        private void EtyThem_OnFocused(object sender, FocusEventArgs e)
        {
            etyThem.Text = "";
        }




        #endregion
    }
}
