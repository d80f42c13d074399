/*
 * Lets the user change the score limit of the current team game. On appearing it fills the entry
 * from App.score_global and sets localized labels. On confirm it checks for a non-negative
 * integer, stores it in App.score_global and writes it to each TeamGameModel row with Id above
 * zero whose FKey equals App.fkey_global. It then closes the popup and sends
 * "OnCategoryCreatedEdit" so subscribers can refresh; cancel only closes it.
 */
using System;
using System.Linq;
using Dominoes_Scoring.Helpers;
using Dominoes_Scoring.Models;
using Dominoes_Scoring.ViewModels;
using Dominoes_Scoring.Resources;
using SQLite;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;

namespace Dominoes_Scoring.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SetScoreTeamGamePopopEdit : PopupPage
    {
        TeamGameViewModel teamGameViewModel;
        /// <summary>
        /// Holds the result of the last Update call only, not a running total.
        /// </summary>
        int rowsAffected = 0;
        public SetScoreTeamGamePopopEdit()
        {
            InitializeComponent();
            teamGameViewModel = new TeamGameViewModel();

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A limit of zero or less leaves the entry with whatever text it already has.
            if (App.score_global > 0)
            {
                etyScoreLimit.Text = App.score_global.ToString();
            }
            MsgConcat = AppResources.btnSetLimit+" "+ AppResources.lblGame;
            lblHeaderSetScroreLimit.Text = MsgConcat;

            lblThem.Text = AppResources.btnSetLimit;

            btnAddScorePopop.Text = AppResources.msgOk;
            btnCancelScorePopop.Text = AppResources.btnCancel;
        }

        string MsgConcat = "";
        
        async void BtnAddScorePopop_OnClicked(object sender, EventArgs e)
        {

            int scoreLimit;
            // Empty or non-numeric text such as "abc" fails TryParse; "-5" parses but fails the
            // range check; "0" is accepted.
            if (!int.TryParse(etyScoreLimit.Text, out scoreLimit) || scoreLimit < 0)
            {
                await DisplayAlert(AppResources.msgWrongEnt, AppResources.msgPleaseValidNum, AppResources.msgOk);
            }
            else
            {
                App.score_global = scoreLimit;
                using (SQLiteConnection conn = new SQLiteConnection(App.DatabaseLocation))
                {
                   
                    // Creating the table first lets the read below work on a new database; the
                    // whole table is loaded and then filtered in memory.
                    conn.CreateTable<TeamGameModel>();
                    var query = conn.Table<TeamGameModel>().ToList();
                    int fkey_local = App.fkey_global;
                    var currentGame = query.Where(tbl => tbl.FKey == fkey_local);

                    if (currentGame.Count() > 0)
                    {
                        fkey_local = currentGame.FirstOrDefault().FKey;
                    }
                    rowsAffected = 0;
                    foreach (var upd in currentGame.Where(x => x.Id > 0 && x.FKey == App.fkey_global))
                    {
                        upd.ScoreLimit = App.score_global;
                        rowsAffected = conn.Update(upd);
 
                    }
                }
              
                App.AdsFlag = true;
                await PopupNavigation.Instance.PopAsync();
                // The message goes out after the popup is closed, with the running App as sender.
                MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "OnCategoryCreatedEdit");
            }
        }

        void BtnCancelScorePopop_OnClicked(object sender, EventArgs e)
        {
            // Not awaited, so the handler returns before the close finishes.
            PopupNavigation.Instance.PopAsync();
        }
    }
}
