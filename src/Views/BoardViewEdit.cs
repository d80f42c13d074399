/*
 * Shows and edits the rounds of a saved dominoes team game. The constructor binds a
 * TeamGameViewModel built from the rounds passed in. Each time the page appears, RefreshBoard
 * reloads from SQLite the rows whose FKey equals App.fkey_global, copies the side names from App
 * globals, sums each side's points and shows a side's win image once its total reaches
 * App.score_global. Buttons open popups for saving, setting the limit, adding a round and renaming
 * a side. Deleting a round, from a tapped item or a row's delete button, asks first, deletes by
 * Id, refreshes and reports whether a row was removed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Dominoes_Scoring.Models;
using Dominoes_Scoring.Renderers;
using Dominoes_Scoring.Resources;
using Dominoes_Scoring.ViewModels;
using MarcTron.Plugin.Controls;
using Rg.Plugins.Popup.Extensions;
using SQLite;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dominoes_Scoring.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardViewEdit : ContentPage
    {
        /// <summary>
        /// Controls that the code uses directly; RefreshBoard writes the totals, the limit texts
        /// and the win images through them.
        /// </summary>
        ImageButton btnBack;
        WrapButton btnSaveScore;
        WrapButton btnSetScore;
        WrapButton btnAddScore;
        Label lblThemName;
        ImageButton btnChangePropertyNameThem;
        Label lblEditNameThem;
        Label lblUsName;
        ImageButton btnChangePropertyNameUs;
        Label lblEditNameUs;
        Image imgThemWin;
        Label lblTotalThemValueHeader;
        Label lblTotalThemValue;
        Label lblScoreThemValue;
        Label lblTotalUsValueHeader;
        Label lblTotalUsValue;
        Label lblScoreUsValue;
        Image imgUsWin;
        ListView RecordsListView;
        Label lblHeaderListview;
        MTAdView myAds;

        /// <summary>
        /// Bound as the BindingContext; RefreshBoard replaces its ListTmp and names, so the list
        /// and headers follow the database rather than the constructor's argument.
        /// </summary>
        TeamGameViewModel teamGameViewModel;

        /// <summary>
        /// The board of a saved game: its rounds are the TeamGameModel rows whose FKey is
        /// App.fkey_global, handed in by ListRecordsPage.
        /// </summary>
        public BoardViewEdit(List<TeamGameModel> selectedGame)
        {
            InitializeComponent();
            // The passed list only seeds the view model; OnAppearing reloads the rounds from the
            // database straight after.
            teamGameViewModel = new TeamGameViewModel(selectedGame);
            BindingContext = teamGameViewModel;
        }

        /// <summary>
        /// The popups do not make this page appear again, so it listens for their
        /// "OnCategoryCreatedEdit" message while it is shown.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Subscribed on each appearance and removed in OnDisappearing, so only one handler is
            // live and a hidden page is not refreshed.
            MessagingCenter.Subscribe<App>(this, "OnCategoryCreatedEdit", (sender) => RefreshBoard());
            // Also refreshes here, so coming back from another page shows current data.
            RefreshBoard();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Without this the handler would keep calling RefreshBoard for a page that is no
            // longer shown, and the next appearance would subscribe again.
            MessagingCenter.Unsubscribe<App>(this, "OnCategoryCreatedEdit");
        }

        /// <summary>
        /// Reloads the saved game's rounds, the side names, the totals against the limit and the
        /// win images.
        /// </summary>
        private void RefreshBoard()
        {
            using (SQLiteConnection conn = new SQLiteConnection(App.DatabaseLocation))
            {
                // CreateTable makes sure the table exists before the query, so a fresh database
                // gives an empty list.
                conn.CreateTable<TeamGameModel>();
                // Only the current game's rows are loaded, and a new collection replaces the old
                // one rather than being edited in place.
                teamGameViewModel.ListTmp = new ObservableCollection<TeamGameModel>(conn.Table<TeamGameModel>().Where(x => x.FKey == App.fkey_global).ToList());
            }

            teamGameViewModel.ThemName = App.ThemName_global;
            teamGameViewModel.UsName = App.UsName_global;

            // The totals are plain sums over the loaded rounds, so a game with no rounds shows 0
            // and 0.
            int totalThem = teamGameViewModel.ListTmp.Sum(x => x.ThemValue);
            int totalUs = teamGameViewModel.ListTmp.Sum(x => x.UsValue);
            lblTotalThemValue.Text = totalThem.ToString();
            lblTotalUsValue.Text = totalUs.ToString();
            // Example: with a limit of 200 and Them rounds of 30, 50 and 120, Them shows 200 over
            // /200 and its win image appears because 200 >= 200; both images can show at once.
            lblScoreThemValue.Text = "/" + App.score_global;
            lblScoreUsValue.Text = "/" + App.score_global;
            imgThemWin.IsVisible = totalThem >= App.score_global;
            imgUsWin.IsVisible = totalUs >= App.score_global;

            // Called on every refresh, including after each delete and each popup message.
            BoardView.LoadInterstitialIfFlagged();
        }

        private async void BtnBack_OnClicked(object sender, EventArgs e)
        {
            // The page is popped only when the user confirms; choosing No keeps the game open.
            if (await DisplayAlert(AppResources.msgImportant, AppResources.msgBackMenu, AppResources.msgYes, AppResources.msgNo))
            {
                await Navigation.PopAsync();
            }
        }

        private async void BtnSaveScore_OnClicked(object sender, EventArgs e)
        {
            // Each popup is a new instance; changes reach this page only through the message
            // subscribed in OnAppearing.
            await Navigation.PushPopupAsync(new SaveGamePopopEdit());
        }

        private async void BtnSetScoreTeamPartner_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PushPopupAsync(new SetScoreTeamGamePopopEdit());
        }

        private async void BtnAddScoreTeamPartner_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PushPopupAsync(new AddScoreTeamGamePopopEdit());
        }

        private async void BtnSetNameThemTeamPartner_OnClicked(object sender, EventArgs e)
        {
            // The string tells the shared rename popup which side's name to change.
            await Navigation.PushPopupAsync(new SetNameTeamGamePopopEdit("Them"));
        }

        private async void BtnSetNameUsTeamPartner_OnClicked(object sender, EventArgs e)
        {
            await Navigation.PushPopupAsync(new SetNameTeamGamePopopEdit("Us"));
        }

        private async void ListTamppedDelete_Clicked(object sender, ItemTappedEventArgs e)
        {
            // Tapping a row deletes its TeamGameModel, after the same confirmation as the delete
            // button.
            await DeleteRound(((TeamGameModel)e.Item).Id);
        }

        /// <summary>
        /// The row's Id is read from the hidden "lblId" label beside the button (see
        /// CreateBoardItemCell).
        /// </summary>
        private async void BtnDelete_Clicked(object sender, EventArgs e)
        {
            // Goes from the button to its parent layout and takes the sibling whose StyleId is
            // "lblId"; First throws if that label is absent, so CreateBoardItemCell must keep it
            // beside the button.
            var lblId = ((Layout<View>)((View)sender).Parent).Children.First(x => x.StyleId == "lblId");
            // Parses the Id text that the binding wrote into the hidden label.
            await DeleteRound(int.Parse(((Label)lblId).Text));
        }

        private async Task DeleteRound(int id)
        {
            if (!await DisplayAlert(AppResources.msgImportant, AppResources.msgDelete, AppResources.msgYes, AppResources.msgNo))
            {
                return;
            }

            int rowsDeleted;
            using (SQLiteConnection conn = new SQLiteConnection(App.DatabaseLocation))
            {
                // Deleting by primary key returns the number of rows removed, so 0 means no row
                // had that Id.
                rowsDeleted = conn.Delete<TeamGameModel>(id);
            }
            // Refreshes before the result alert, so the list and totals already show the change
            // while the message is up.
            RefreshBoard();

            if (rowsDeleted > 0)
            {
                await DisplayAlert(AppResources.msgSuccess, AppResources.msgRecordDelete, AppResources.msgOk);
            }
            else
            {
                await DisplayAlert(AppResources.msgError, AppResources.msgRecordNotDelete, AppResources.msgOk);
            }
        }

        /// <summary>
        /// Builds the rows of RecordsListView from CreateBoardItemCell.
        /// </summary>
        sealed class RecordTemplate
        {
            internal object[] parentValues;
            /// <summary>
            /// The page whose CreateBoardItemCell builds each row.
            /// </summary>
            internal BoardViewEdit root;

            internal object LoadDataTemplate()
            {
                // Each call returns a new cell, so every row gets its own controls and bindings.
                return root.CreateBoardItemCell();
            }
        }

        private object CreateBoardItemCell()
        {
            // One background colour is shared by every part of the row.
            var itemColor = Color.FromRgb(233, 216, 166);

            var themLabel = new Label
            {
                BackgroundColor = itemColor,
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = 20,
                Padding = new Thickness(0, 0, 0, 0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            // Bindings resolve against the row's TeamGameModel, which the ListView sets as the
            // cell's binding context.
            themLabel.SetBinding(Label.TextProperty, "ThemValue");

            var themLayout = new StackLayout
            {
                BackgroundColor = itemColor,
                Margin = new Thickness(0, 0, 0, 0)
            };
            Grid.SetRow(themLayout, 0);
            Grid.SetColumn(themLayout, 0);
            themLayout.Children.Add(themLabel);

            var usLabel = new Label
            {
                BackgroundColor = itemColor,
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = 20,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Padding = new Thickness(35, 0, 0, 0),
                Margin = new Thickness(0, 0, 0, 0)
            };
            usLabel.SetBinding(Label.TextProperty, "UsValue");

            // Carries the row's Id, unseen, so that BtnDelete_Clicked can tell which record to
            // delete; its StyleId is the key that lookup uses.
            var lblId = new Label
            {
                StyleId = "lblId",
                IsVisible = false
            };
            lblId.SetBinding(Label.TextProperty, "Id");

            var imgBtnDel = new ImageButton
            {
                StyleId = "imgBtnDel",
                Source = "ImgDelete.png",
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                BorderColor = Color.FromRgb(0, 95, 115),
                BorderWidth = 3,
                BackgroundColor = itemColor,
                Margin = new Thickness(0, 5, 5, 5),
                CornerRadius = 13,
                WidthRequest = 35,
                HeightRequest = 30
            };
            // Attached for each cell; the sender is this button and its Parent is usLayout, which
            // is the layout BtnDelete_Clicked searches.
            imgBtnDel.Clicked += BtnDelete_Clicked;

            var usLayout = new StackLayout
            {
                BackgroundColor = itemColor,
                Margin = new Thickness(0, 3, 0, 3),
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetRow(usLayout, 0);
            Grid.SetColumn(usLayout, 1);
            usLayout.Children.Add(usLabel);
            usLayout.Children.Add(lblId);
            usLayout.Children.Add(imgBtnDel);

            var gridItem = new Grid
            {
                StyleId = "GridItem",
                BackgroundColor = itemColor,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            // Two fixed columns of 180 each: Them's value sits in column 0, and Us's value with
            // the delete button sits in column 1.
            gridItem.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(180) });
            gridItem.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(180) });
            gridItem.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            gridItem.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            gridItem.Children.Add(themLayout);
            gridItem.Children.Add(usLayout);

            var cellLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            cellLayout.Children.Add(gridItem);

            // The cell height of 40 matches the grid's first row, where both layouts are placed.
            return new ViewCell
            {
                Height = 40,
                View = cellLayout
            };
        }
    }
}
