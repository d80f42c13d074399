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
        int rowsAffected = 0;
        public SetScoreTeamGamePopopEdit()
        {
            InitializeComponent();
            teamGameViewModel = new TeamGameViewModel();

        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // A limit of zero or less leaves the entry empty, showing the placeholder.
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

            int done_score_limit_pd;
            // Rejects empty, non-numeric and negative input; zero is accepted. The entry allows at
            // most 3 characters, so accepted values run 0 to 999.
            if (!int.TryParse(etyScoreLimit.Text, out done_score_limit_pd) || done_score_limit_pd < 0)
            {
                await DisplayAlert(AppResources.msgWrongEnt, AppResources.msgPleaseValidNum, AppResources.msgOk);
            }
            else
            {
                App.score_global = done_score_limit_pd;
                using (SQLiteConnection conn = new SQLiteConnection(App.DatabaseLocation))
                {
                   
                    // Creates the table if it does not exist, so the query below cannot fail on a
                    // fresh database.
                    conn.CreateTable<TeamGameModel>();
                    var query = conn.Table<TeamGameModel>().ToList();
                    int done_fkey_team = (App.fkey_global != 0 ? App.fkey_global : 0);
                    var done = query.Where(tbl => tbl.FKey == done_fkey_team);

                    if (done.Count() > 0)
                    {
                        done_fkey_team = done.FirstOrDefault().FKey;
                    }
                    rowsAffected = 0;
                    // Every stored round of the current game gets the new limit, one update per
                    // row; rowsAffected keeps only the last update's result.
                    foreach (var upd in done.Where(x => x.Id > 0 && x.FKey == App.fkey_global))
                    {
                        upd.ScoreLimit = App.score_global;
                        rowsAffected = conn.Update(upd);
 
                    }
                }
              
                App.AdsFlag = true;
                // The popup is closed before the message is sent, so the game screen refreshes
                // after the popup is gone.
                await PopupNavigation.Instance.PopAsync();
                MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "OnCategoryCreatedEdit");
            }
        }

        void BtnCancelScorePopop_OnClicked(object sender, EventArgs e)
        {
            // Cancel saves nothing and leaves App.score_global unchanged.
            PopupNavigation.Instance.PopAsync();
        }
    }
}
