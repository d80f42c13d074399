using Dominoes_Scoring.ViewModels;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dominoes_Scoring.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BoardViewEdit : ContentPage
    {
        /// <summary>
        /// Builds the template cell for one round: "them" points in column 0, "us" points with the
        /// hidden id and delete button in column 1. Returned as object so it can serve as a
        /// DataTemplate factory.
        /// </summary>
        private object CreateBoardItemCell()
        {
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

            var lblId = new Label
            {
                StyleId = "lblId",
                IsVisible = false
            };
            // The row's Id is bound to a hidden label so the delete handler can read it from the
            // same cell; StyleId lets it be found among the row's children.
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
            // Every generated cell shares this one handler, so it must work out which row was
            // tapped from the sender rather than from a captured item.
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
            // Fixed 180-unit columns keep the two sides aligned across rows: 2 × 180 = 360 units
            // wide regardless of digit count.
            gridItem.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(180) });
            gridItem.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(180) });
            // Two 40-unit rows are defined, but both layouts sit in row 0; the cell height of 40
            // matches that single visible row.
            gridItem.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            gridItem.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            gridItem.Children.Add(themLayout);
            gridItem.Children.Add(usLayout);

            var cellLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal
            };
            cellLayout.Children.Add(gridItem);

            return new ViewCell
            {
                Height = 40,
                View = cellLayout
            };
        }
    }
}
