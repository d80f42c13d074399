/*
 * Popup page that renames one side of a team game, "Us" or "Them", chosen by the string given to
 * the constructor. On OK it rejects blank input, then reads the stored TeamGameModelTemp rows. It
 * takes both current names from the first row, or from App globals when there are no rows, and
 * replaces the chosen side. It writes the pair onto every row with a positive Id, closes the popup
 * and sends "OnCategoryCreated". Cancel only closes the popup.
 */
using Dominoes_Scoring.Models;
using Dominoes_Scoring.Resources;
using Rg.Plugins.Popup.Pages;
using Dominoes_Scoring.ViewModels;
using SQLite;
using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dominoes_Scoring.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SetNameTeamGamePopop : PopupPage
    {
        public SetNameTeamGamePopop()
        {
            InitializeComponent();
            teamGameViewModel = new TeamGameViewModel();
        }

        /// <summary>
        /// Passing "Them" or "Us" renames that side; any other value, including the empty default
        /// from the parameterless constructor, makes OK reapply both App global names.
        /// </summary>
        public SetNameTeamGamePopop(string PropertyName)
        {
            InitializeComponent();
            teamGameViewModel = new TeamGameViewModel();
            ProperyNameLocal = PropertyName;
        }

        int rowsAffected;
        string ProperyNameLocal = "";
        TeamGameViewModel teamGameViewModel;
        /// <summary>
        /// Set true when stored rows exist; nothing in this class sets it back to false.
        /// </summary>
        bool recordCount=false;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            lblHeaderChangeName.Text = AppResources.lblChangeName;
            lblThem.Text = AppResources.etyName;
            etyName.Placeholder = AppResources.etyName;
            btnAddNamePopop.Text = AppResources.msgOk;
            btnCancelNamePopop.Text = AppResources.btnCancel;
        }

        private async void BtnAddNamePopop_OnClicked(object sender, EventArgs e)
        {
            bool isValid = true;

            // Whitespace-only input is rejected too: "  " trims to "".
            if (string.IsNullOrEmpty(etyName.Text) || etyName.Text.Trim() == "")
            {
                isValid = false;
            }

            if (!isValid)
            {
                await DisplayAlert(AppResources.msgImportant,
                                   AppResources.msgPleaseValidName,
                                   AppResources.msgOk);
            }
            else
            {
                using (SQLiteConnection conn = new SQLiteConnection(App.DatabaseLocation, true))
                {
                    // Creating the table first keeps the following query from failing when the
                    // table does not yet exist.
                    conn.CreateTable<TeamGameModelTemp>();
                    var rounds = conn.Table<TeamGameModelTemp>().ToList();

                    string stringThem = "Them", stringUs = "Us";
                    // With rows, the first row supplies both current names; with none, the
                    // literals "Us" and "Them" stand until the switch below.
                    if (rounds.Count >0)
                    {
                        stringUs = rounds[0].UsName;
                        stringThem = rounds[0].ThemName;
                        recordCount = true;
                    }

                    switch (ProperyNameLocal)
                    {
                        case "Them":
                            stringThem = etyName.Text;
                            App.ThemName_global = etyName.Text;

                            // With no stored rows, the side not being renamed comes from the App
                            // global rather than the literal default.
                            if (!recordCount)
                            {
                                stringUs = App.UsName_global;
                            }
                            break;
                        case "Us":
                            stringUs =  etyName.Text;
                            App.UsName_global = etyName.Text;
                            if (!recordCount)
                            {
                                stringThem = App.ThemName_global;
                            }
                            break;
                        default:
                            stringThem = App.ThemName_global;
                            stringUs = App.UsName_global;
                            break;

                    }
                    // After the loop this holds only the last Update result, not a total.
                    rowsAffected = 0;
                    // With no stored rows nothing is written, though the App global name has
                    // already been changed.
                    var roundsToUpdate = (from x in rounds where x.Id>0 select x).ToList();
                    foreach (var item in roundsToUpdate)
                    {
                        item.ThemName = stringThem;
                        item.UsName = stringUs;
                        rowsAffected = conn.Update(item);
                    }
                }

                // The message is sent only after the pop has been awaited.
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                MessagingCenter.Send((App)Application.Current, "OnCategoryCreated");
            }
        }

        private void BtnCancelScorePopop_OnClicked(object sender, EventArgs e)
        {
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
        }

    }
}
