using Dominoes_Scoring.Models;
using Dominoes_Scoring.Resources;
using Dominoes_Scoring.ViewModels;
using Rg.Plugins.Popup.Services;
using SQLite;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dominoes_Scoring.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SetScoreTeamGamePopop : Rg.Plugins.Popup.Pages.PopupPage
    {
        TeamGameViewModel teamGameViewModel;
        int rowsAffected;
        string MsgConcat = "";

        public SetScoreTeamGamePopop()
        {
            InitializeComponent();
            teamGameViewModel = new TeamGameViewModel();
        }
        /// <summary>
        /// A limit of 0 is treated as unset, so the entry keeps its XAML placeholder instead of
        /// showing "0".
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // set limit from global, if before or now only one game 
            if (App.score_global > 0)
                etyScoreLimit.Text = App.score_global.ToString();

            MsgConcat =AppResources.btnSetLimit + " " + AppResources.lblGame;
            lblHeaderSetScroreLimit.Text = MsgConcat;
            lblThem.Text = AppResources.btnSetLimit;
            btnAddScorePopop.Text = AppResources.msgOk;
            btnCancelScorePopop.Text = AppResources.btnCancel;
        }
        async void BtnAddScorePopop_OnClicked(object sender, EventArgs e)
        {
            // Empty text, non-numbers and negatives are rejected; 0 passes, and the
            // three-character entry limit caps input at 999.
            if (!int.TryParse(etyScoreLimit.Text, out int value)  || value < 0)
            {
                await DisplayAlert(AppResources.msgWrongEnt, AppResources.msgPleaseValidNum, AppResources.msgOk);
            }
            else
            {
                // The global limit is set before the database update, so the next time the popup
                // opens it shows this value.
                App.score_global = value;
                /***
                 * we do it because if they played at least 1 full game,
                 * and this window is to start the game, and they are supposed to change 
                 *  the target because this time is less
                 * 
                 * ***/
                using (SQLiteConnection con = new SQLiteConnection(App.DatabaseLocation, true))
                {
                    // The temp team game table is created if missing so the query below never
                    // fails on a fresh database.
                    con.CreateTable<TeamGameModelTemp>();
                    var tblTeam = con.Table<TeamGameModelTemp>().ToList(); // all records
                    // Every row with a positive Id gets the new limit; rowsAffected keeps only the
                    // count from the last update, so with no rows it stays 0.
                    rowsAffected = 0;
                    var dataSelected = tblTeam
                        .Where(x => x.Id > 0);
                    foreach (var data in dataSelected)
                    {

                        data.ScoreLimit = App.score_global;
                        rowsAffected = con.Update(data);

                    }
                }

                // The popup is closed before the message is sent, so the score board refreshes
                // after the popup is gone.
                App.AdsFlag = true;
                //Pop Here
                await PopupNavigation.Instance.PopAsync(true);
                //Then send the message to refresh the scores board
                MessagingCenter.Send((App)Application.Current, "OnCategoryCreated");
                //we send the msg above becase we want to refresh the board after when we set the score
            }

        }
        /// <summary>
        /// Cancel closes the popup without saving, so App.score_global and the stored limits keep
        /// their old values.
        /// </summary>
        void BtnCancelScorePopop_OnClicked(object sender, EventArgs e)
        {
            // Pop Here
            PopupNavigation.Instance.PopAsync(true);
        }
    }
}
