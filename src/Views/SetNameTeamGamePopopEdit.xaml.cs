/*
 * A popup that renames one team of the current game. It checks the entry, reads the current names
 * from the SQLite rows whose FKey equals App.fkey_global, and replaces the "Them" or "Us" name
 * chosen by the constructor argument. The new names are written to the App globals and to the
 * matching rows. It then closes itself and sends "OnCategoryCreatedEdit" so listeners can refresh.
 */
using Rg.Plugins.Popup.Pages;
using SQLite;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Dominoes_Scoring.Models;
using Dominoes_Scoring.Resources;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Dominoes_Scoring.ViewModels;
namespace Dominoes_Scoring.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SetNameTeamGamePopopEdit : PopupPage
    {  TeamGameViewModel teamGameViewModel;
        int rowsAffected;
        /// <summary>
        /// Set to true once matching rows are found, and never reset for this popup instance.
        /// </summary>
        bool recordCount = false;
        /// <summary>
        /// Selects which name the Ok button replaces. Any value other than "Them" or "Us",
        /// including the empty string left by the parameterless constructor, rewrites both names
        /// from the globals.
        /// </summary>
        string ProperyNameLocal = "";

        public SetNameTeamGamePopopEdit()
        {
            InitializeComponent();
            teamGameViewModel = new TeamGameViewModel();
        }
        public SetNameTeamGamePopopEdit(string PropertyName)
        {
            InitializeComponent();
            teamGameViewModel = new TeamGameViewModel();
            ProperyNameLocal = PropertyName;

        }
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Labels are filled from the localized resources each time the popup appears.
            lblHeaderChangeName.Text = AppResources.lblChangeName;
            lblThem.Text = AppResources.etyName;
            etyName.Placeholder = AppResources.etyName;
            btnAddNamePopop.Text = AppResources.msgOk;
            btnCancelNamePopop.Text = AppResources.btnCancel;

        }

        private async void BtnAddNamePopop_OnClicked(object sender, EventArgs e)
        {
            bool isValid = true;
            // An entry of only whitespace is rejected the same way as an empty one.
            if (string.IsNullOrEmpty(etyName.Text) || (etyName.Text.Trim() == ""))
            {
                isValid = false;
            }

            if (!isValid)
            {
                await DisplayAlert(AppResources.msgWrongEnt, AppResources.msgPleaseValidName, AppResources.msgOk);
                return;
            }
            using (var conn = new SQLiteConnection(App.DatabaseLocation))
            {
                // The table is created if it is absent, so the query below cannot fail on a new
                // database. The whole table is then loaded and filtered in memory.
                conn.CreateTable<TeamGameModel>();
                var query = conn.Table<TeamGameModel>().ToList();
                var fkey_local = App.fkey_global;
                var ThemName = App.ThemName_global;
                var UsName = App.UsName_global;

                // currentGame is re-evaluated by each Count, FirstOrDefault and the update loop;
                // the names are taken from the first matching row only.
                var currentGame = query.Where(tbl => tbl.FKey == fkey_local);
                if (currentGame.Count() > 0)
                {
                    // Saved names override the globals, so the side not being edited keeps its
                    // stored name. For example, with saved Us "A" and Them "B" and the entry "C"
                    // under "Us", the rows become Us "C" and Them "B".
                    UsName = currentGame.FirstOrDefault().UsName;
                    ThemName = currentGame.FirstOrDefault().ThemName;
                    recordCount = true;
                }

                switch (ProperyNameLocal)
                {
                    case ("Them"):
                        ThemName = etyName.Text;
                        App.ThemName_global = etyName.Text;
                        if (!recordCount)
                            UsName = App.UsName_global;
                        break;

                    case ("Us"):
                        UsName = etyName.Text;
                        App.UsName_global = etyName.Text;
                        if (!recordCount)
                            ThemName = App.ThemName_global;
                        break;
                    default:
                        ThemName = App.ThemName_global;
                        UsName = App.UsName_global;
                        break;

                }
                rowsAffected = 0;
                // Each matching row with a positive Id is updated, and rowsAffected keeps only the
                // last result. With no rows, only the globals change.
                foreach (var item in currentGame.Where(x => x.Id > 0 && x.FKey == App.fkey_global))
                {
                    item.ThemName = ThemName;
                    item.UsName = UsName;
                    rowsAffected = conn.Update(item);
                }
            }


            // The popup closes before the message is sent.
            await PopupNavigation.Instance.PopAsync(true);
            MessagingCenter.Send((App)Application.Current, "OnCategoryCreatedEdit");
        }

        private void BtnCancelScorePopop_OnClicked(object sender, EventArgs e)
        {

            // Cancel closes the popup without saving anything.
            PopupNavigation.Instance.PopAsync(true);

        }

    }
}
