/*
 * Lets the user name the current game and save it to the local SQLite database under a game key.
 * On save, the key comes from App.fkey_global, or a new one is taken from App.LastNumber and
 * persisted to SecureStorage. The handler then updates the matching rows in memory and on disk,
 * and InsertSavegame replaces every row with that key with copies of the updated ones. Finally it
 * closes the popup and broadcasts "OnCategoryCreatedEdit".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dominoes_Scoring.Models;
using Dominoes_Scoring.Resources;
using Dominoes_Scoring.ViewModels;
using Rg.Plugins.Popup.Services;
using SQLite;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dominoes_Scoring.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SaveGamePopopEdit : Rg.Plugins.Popup.Pages.PopupPage
    {
        TeamGameViewModel _teamGameViewModel;
        private int rowsAffected;
        /// <summary>
        /// Game key for the current save. BtnSavePopop_OnClicked sets it, and InsertSavegame reads
        /// it, so InsertSavegame must run only after the key is set.
        /// </summary>
        private int fkey_local;

        public SaveGamePopopEdit()
        {
            InitializeComponent();
            _teamGameViewModel = new TeamGameViewModel();
            BindingContext = _teamGameViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Prefills the entry only when a subject is already held globally, so the user can
            // edit an existing title.
            if (!string.IsNullOrEmpty(App.Subject_global) && App.Subject_global != "")
            {
                etySubject.Text = App.Subject_global;
            }
            lblHeaderSaveGame.Text = AppResources.btnSaveGame;
            etySubject.Placeholder = AppResources.etyDesc;
            btnAddNamePopop.Text = AppResources.btnSave;
            btnCancelNamePopop.Text = AppResources.btnCancel;
            lblThem.Text = AppResources.lblShortDesc;
        }

        private async void BtnSavePopop_OnClicked(object sender, EventArgs e)
        {
            bool check = true;
            // Whitespace-only input counts as empty, so "   " triggers the alert and nothing is
            // saved.
            if (string.IsNullOrEmpty(etySubject.Text) || etySubject.Text.Trim() == "")
            {
                check = false;
            }

            if (!check)
            {
                await DisplayAlert(AppResources.msgImportant, AppResources.msgPlseaseEnterShortSuj, AppResources.msgOk);
            }
            else
            {
                App.Subject_global = etySubject.Text;
                if (App.fkey_global != 0)
                {
                    fkey_local = App.fkey_global;
                }
                else
                {
                    try
                    {
                        // If SecureStorage fails below, the in-memory counter has still advanced
                        // and the save goes on with the new key; only persisting the counter is
                        // lost.
                        App.LastNumber++;
                        App.fkey_global = App.LastNumber;
                        fkey_local = App.fkey_global;
                        await SecureStorage.SetAsync("LastNumer_Token", App.LastNumber.ToString());
                    }
                    catch (Exception ex)
                    {
                        await Application.Current.MainPage.DisplayAlert(AppResources.msgError, "Error with SecureStorage " + ex.ToString(), AppResources.msgOk);
                    }
                }

                using (SQLiteConnection conn = new SQLiteConnection(App.DatabaseLocation, true))
                {
                    conn.CreateTable<TeamGameModel>();
                    // The whole table is loaded and filtered in memory. currentGame and
                    // gamesToSave filter these same objects, so the edits made in the loop show up
                    // in gamesToSave.
                    List<TeamGameModel> allGames = conn.Table<TeamGameModel>().ToList();
                    DateTime now = DateTime.Now;
                    int scoreLimit = App.score_global;
                    IEnumerable<TeamGameModel> currentGame = allGames.Where(tbl => tbl.FKey == fkey_local);
                    if (currentGame.Count() > 0 && currentGame.First().FKey != 0)
                    {
                        fkey_local = currentGame.First().FKey;
                    }

                    rowsAffected = 0;
                    // Skips rows with Id 0. rowsAffected is overwritten on each pass and ends up
                    // holding the result of the last Update only.
                    foreach (TeamGameModel game in currentGame.Where(x => x.Id > 0 && x.FKey == App.fkey_global))
                    {
                        game.ScoreLimit = scoreLimit;
                        game.FKey = fkey_local;
                        game.Subject = etySubject.Text;
                        // Stored as a culture-dependent short date string rather than a DateTime.
                        game.createDate = now.ToShortDateString();
                        rowsAffected = conn.Update(game);
                    }

                    // These are the objects updated above, carrying the new subject, score limit
                    // and date.
                    List<TeamGameModel> gamesToSave = allGames.Where(ord => ord.FKey == fkey_local).ToList();
                    InsertSavegame(gamesToSave);
                }

                // Sets AdsFlag once the save completes, then closes the popup and notifies
                // subscribers, with App as the sender.
                App.AdsFlag = true;
                await PopupNavigation.Instance.PopAsync(true);
                MessagingCenter.Send<App>((App)Application.Current, "OnCategoryCreatedEdit");
            }
        }

        /// <summary>
        /// Contains no await, so it runs to completion before the caller closes the popup.
        /// </summary>
        private async void InsertSavegame(List<TeamGameModel> queryInsert)
        {
            // Copies are taken before the delete below, so the data to reinsert does not depend on
            // the deleted rows.
            List<TeamGameModel> copies = new List<TeamGameModel>();
            foreach (TeamGameModel x in queryInsert)
            {
                copies.Add(new TeamGameModel
                {
                    Id = x.Id,
                    Subject = x.Subject,
                    IsWin = x.IsWin,
                    createDate = x.createDate,
                    FKey = x.FKey,
                    ThemValue = x.ThemValue,
                    UsValue = x.UsValue,
                    ThemName = x.ThemName,
                    UsName = x.UsName,
                    ScoreLimit = x.ScoreLimit,
                    GameType = x.GameType
                });
            }

            using (SQLiteConnection conn = new SQLiteConnection(App.DatabaseLocation, true))
            {
                conn.CreateTable<TeamGameModel>();
                IEnumerable<TeamGameModel> existing = conn.Table<TeamGameModel>().ToList().Where(ord => ord.FKey == fkey_local);
                if (existing.Any())
                {
                    foreach (TeamGameModel game in existing)
                    {
                        // Deletes by primary key every stored row sharing fkey_local, including
                        // rows just updated by the caller.
                        conn.Delete<TeamGameModel>(game.Id);
                    }
                }

                if (copies.Any())
                {
                    // The second argument wraps the inserts in one transaction.
                    conn.InsertAll(copies, true);
                }
            }
        }

        private void BtnCancelPopop_OnClicked(object sender, EventArgs e)
        {
            // Closes without saving; the returned task is not awaited.
            PopupNavigation.Instance.PopAsync(true);
        }
    }
}
