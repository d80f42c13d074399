/*
 * Code-behind for the popup that saves the current game under a short subject. When it appears it
 * prefills the subject and sets localized texts. Saving checks the subject, picks the game key
 * (the existing global key or a newly incremented counter), stamps every temporary round row with
 * the key, subject, score limit and date, and copies the matching rows into the saved-game table.
 * It then closes the popup and broadcasts "OnCategoryCreated". Cancel only closes the popup.
 */
using Dominoes_Scoring.Models;
using Dominoes_Scoring.Resources;
using Dominoes_Scoring.ViewModels;

using Rg.Plugins.Popup.Services;

using SQLite;

using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dominoes_Scoring.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SaveGamePopop
    {
        TeamGameViewModel teamGameViewModel;
        private int rowsAffected;
        /// <summary>
        /// Key of the game being saved. It is set in the save handler before InsertSavegame reads
        /// it to pick which saved rows to replace.
        /// </summary>
        private int fkey_local;
        private IEnumerable<TeamGameModelTemp> queryInsert;
        private List<TeamGameModelTemp> queryInsert2;

        public SaveGamePopop()
        {
            InitializeComponent();
            teamGameViewModel = new TeamGameViewModel();
            BindingContext = teamGameViewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Prefills the last saved subject, so saving the same game again keeps its
            // description.
            if (!String.IsNullOrEmpty(App.Subject_global) && App.Subject_global != "")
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
            bool enableSave = true;
            // A whitespace-only subject counts as empty. For example, "  " shows the alert and
            // nothing is saved.
            if (String.IsNullOrEmpty(etySubject.Text) || etySubject.Text.Trim() == "")
            {
                enableSave = false;
            }

            if (!enableSave)
            {
                await DisplayAlert(AppResources.msgImportant, AppResources.msgPlseaseEnterShortSuj, AppResources.msgOk);
                return;
            }

            App.Subject_global = etySubject.Text;

            // A nonzero global key means this game already has a key, so saving again overwrites
            // the same saved game.
            if (App.fkey_global != 0)
            {
                fkey_local = App.fkey_global;
            }
            else
            {
                try
                {
                    // The new key is the next counter value; for example, LastNumber 4 gives key
                    // 5. The counter is persisted so it survives a restart. If storage fails, the
                    // alert is shown but the in-memory key is kept and the save continues.
                    App.LastNumber++;
                    App.fkey_global = App.LastNumber;
                    fkey_local = App.fkey_global;
                    await SecureStorage.SetAsync("LastNumer_Token", App.LastNumber.ToString());
                }
                catch (Exception ex)
                {
                    await App.Current.MainPage.DisplayAlert(AppResources.msgError, "Error with SecureStorage " + ex.ToString(),

                        AppResources.msgOk);
                }

            }


            using (SQLiteConnection repo = new SQLiteConnection(App.DatabaseLocation, storeDateTimeAsTicks: true))
            {

                repo.CreateTable<TeamGameModelTemp>();

                var rounds = repo.Table<TeamGameModelTemp>().ToList();
                DateTime datetime = DateTime.Now;
                int scoreLimit = App.score_global;


                // A nonzero FKey on the first temporary row overrides the key chosen above.
                if (rounds.Count > 0)
                {
                    if (rounds[0].FKey != 0)
                    {
                        fkey_local = rounds[0].FKey;
                    }
                }

                rowsAffected = 0;
                // The rows are edited in place, so the filter at the next step sees the new keys.
                // rowsAffected keeps only the last Update's result.
                foreach (var item in rounds.Where(x => x.Id > 0))
                {
                    item.ScoreLimit = scoreLimit;
                    item.FKey = fkey_local;
                    item.Subject = etySubject.Text;
                    item.createDate = datetime.ToShortDateString();
                    rowsAffected = repo.Update(item);
                }

                // Rows with Id <= 0 were not restamped, so they are included only if their FKey
                // already matches.
                var gameRows = rounds.Where(ord => ord.FKey == fkey_local).ToList();
                InsertSavegame(gameRows);
            }

            // Closes the popup, then notifies subscribers of "OnCategoryCreated".
            App.AdsFlag = true;
            await PopupNavigation.Instance.PopAsync();
            MessagingCenter.Send<App>((App)Application.Current, "OnCategoryCreated");
        }

        /// <summary>
        /// Copies each temporary round into a saved-game row with the same Id and fields.
        /// </summary>
        private async void InsertSavegame(List<TeamGameModelTemp> queryInsert)
        {
            var TempList = new List<TeamGameModel>();

            foreach (TeamGameModelTemp b in queryInsert)
            {
                TempList.Add(new TeamGameModel()
                {
                    Id = b.Id,
                    Subject = b.Subject,
                    IsWin = b.IsWin,
                    createDate = b.createDate,
                    FKey = b.FKey,
                    ThemValue = b.ThemValue,
                    UsValue = b.UsValue,
                    ThemName = b.ThemName,
                    UsName = b.UsName,
                    ScoreLimit = b.ScoreLimit,
                    GameType = b.GameType

                });

            }

            using (SQLiteConnection repo = new SQLiteConnection(App.DatabaseLocation, storeDateTimeAsTicks: true))
            {
                repo.CreateTable<TeamGameModel>();

                // Saved rows with the same key are deleted before the insert, so saving again
                // replaces the game rather than duplicating it.
                var query = repo.Table<TeamGameModel>().ToList().Where(ord => ord.FKey == fkey_local);
                if (query.Any())
                {
                    foreach (var item in query)
                    {
                        repo.Delete<TeamGameModel>(item.Id);
                    }
                }

                // The insert is skipped when no rows matched the key.
                if (TempList.Any())
                {
                    repo.InsertAll(TempList);
                }
            }
        }

        /// <summary>
        /// Closes without saving; App.Subject_global keeps its previous value.
        /// </summary>
        private void BtnCancelPopop_OnClicked(object sender, EventArgs e)
        {
            PopupNavigation.Instance.PopAsync();
        }
    }
}
