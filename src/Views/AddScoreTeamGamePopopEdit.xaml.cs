/*
 * Adds one round's score for both teams of a team game from a popup. On Add, both entries are
 * checked, and a new TeamGameModel row is built from the entered points. Its game details come
 * from the first stored row sharing the current foreign key, or from App globals when no such row
 * exists. After the insert the popup closes and "OnCategoryCreatedEdit" is sent through
 * MessagingCenter. The entry handlers clear a field on focus and zero the other field when one is
 * completed with a non-zero value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using SQLite;
using Dominoes_Scoring.Models;
using Dominoes_Scoring.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Dominoes_Scoring;
using Dominoes_Scoring.Resources;


namespace Dominoes_Scoring.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddScoreTeamGamePopopEdit : PopupPage
    {

        TeamGameViewModel teamGameViewModel;

        public AddScoreTeamGamePopopEdit()
        {
            InitializeComponent();

            // Created here but not read anywhere in this class.
            teamGameViewModel = new TeamGameViewModel();

        }

        private void BtnClosePopop_OnClicked(object sender, EventArgs e)
        {

        }
        private async void BtnAddScorePopop_OnClicked(object sender, EventArgs e)
        {
            int usValue;
            bool usValid = int.TryParse(etyUs.Text, out usValue);
            int themValue;
            bool themValid = int.TryParse(etyThem.Text, out themValue);
            // Both fields must parse as non-negative integers: "abc" fails parsing and "-5" parses
            // but is rejected, while "0" is accepted.
            if (!usValid || usValue < 0 || !themValid || themValue < 0)
            {
                await DisplayAlert(AppResources.msgWrongEnt, AppResources.msgPleaseValidNum, AppResources.msgOk);
            }
            else
            {
                using (SQLiteConnection conn = new SQLiteConnection(App.DatabaseLocation))
                {
                    // Creates the table if it does not exist yet, so the read below works on a
                    // fresh database.
                    conn.CreateTable<TeamGameModel>();
                    // Loads every row into memory; filtering by key happens afterwards in LINQ.
                    var results = conn.Table<TeamGameModel>().ToList();
                   
                        int FKey_local = App.fkey_global;
                        string ThemName = App.ThemName_global;
                        string UsName = App.UsName_global;
                        int scorelimit = App.score_global;
                        string gameType = App.GameType_global;


                        IEnumerable<TeamGameModel> teamGame = results.Where(tbl => tbl.FKey == FKey_local);

                    string SubjectLocal = App.Subject_global;
                    string CreateDateLocal = string.Empty;
                    // When rows for this key already exist, their stored names, limit, type,
                    // subject and creation date replace the globals. Every round of one game then
                    // shares the same metadata, and createDate stays empty only for a game's first
                    // row.
                    if (teamGame.Count() > 0)
                        {
                            UsName = teamGame.FirstOrDefault().UsName;
                            ThemName = teamGame.FirstOrDefault().ThemName;
                            scorelimit = teamGame.FirstOrDefault().ScoreLimit;
                            gameType = teamGame.FirstOrDefault().GameType;
                            FKey_local = teamGame.FirstOrDefault().FKey;
                        SubjectLocal = teamGame.FirstOrDefault().Subject;
                        CreateDateLocal = teamGame.FirstOrDefault().createDate;

                    }

                        // Parsing again cannot fail here because both texts passed TryParse above.
                        TeamGameModel newTeamGame = new TeamGameModel
                        {
                            ThemValue = int.Parse(etyThem.Text),
                            UsValue = int.Parse(etyUs.Text),
                            ThemName = ThemName,
                            UsName = UsName,
                            ScoreLimit = scorelimit,
                            GameType = gameType,
                            FKey = FKey_local,
                            createDate = CreateDateLocal,
                            Subject = SubjectLocal
                        };

                        // Insert returns the number of rows added, so zero or less means nothing
                        // was saved; the popup still closes afterwards.
                        int success = conn.Insert(newTeamGame);
                        if (success <= 0)
                        {
                            await DisplayAlert(AppResources.msgError, AppResources.msgRecordNotSave, AppResources.msgOk);
                        }
                    
                }
                App.AdsFlag = true;
                await PopupNavigation.Instance.PopAsync();
                // Sent after the popup is popped, so subscribers react once the page is gone.
                Xamarin.Forms.MessagingCenter.Send((App)Xamarin.Forms.Application.Current, "OnCategoryCreatedEdit");
            }
        }

        private void BtnCancelScorePopop_OnClicked(object sender, EventArgs e)
        {

            PopupNavigation.Instance.PopAsync();
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();

            lblThem.Text = App.ThemName_global;
            lblUs.Text = App.UsName_global;

            lblHeaderAddPoints.Text = AppResources.btnAddPoints;
            etyThem.Placeholder = AppResources.btnAddPoints;
            etyUs.Placeholder = AppResources.btnAddPoints;


            btnAddScorePopop.Text = AppResources.btnAdd;
            btnCancelScorePopop.Text = AppResources.btnCancel;
        }

        /// <summary>
        /// Entering a non-zero score for one team sets the other to "0". For example, typing "20"
        /// for Us leaves Them at 0, so a round usually scores for one side.
        /// </summary>
        private void EtyUs_OnCompleted(object sender, EventArgs e)
        {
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

        /// <summary>
        /// Clears the field on focus so a new value replaces the old one instead of being appended.
        /// </summary>
        private void EtyUs_OnFocused(object sender, FocusEventArgs e)
        {
            etyUs.Text = "";
        }

        private void EtyThem_OnFocused(object sender, FocusEventArgs e)
        {
            etyThem.Text = "";
        }
    }
}
