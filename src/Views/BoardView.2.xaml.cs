using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Dominoes_Scoring.Views
{
	public partial class BoardView : ContentPage
	{
		/// <summary>
		/// Builds one score row; every binding path is resolved against the row's BindingContext,
		/// so the bound item must expose ThemValue, UsValue and Id.
		/// </summary>
		private ViewCell CreateScoreCell()
		{
			Color itemColor = Color.FromHex("#E9D8A6");

			var themLabel = new Label
			{
				BackgroundColor = itemColor,
				TextColor = Color.Black,
				FontAttributes = FontAttributes.Bold,
				FontSize = 20,
				Padding = new Thickness(0),
				HorizontalOptions = LayoutOptions.CenterAndExpand,
				VerticalOptions = LayoutOptions.CenterAndExpand
			};
			themLabel.SetBinding(Label.TextProperty, "ThemValue");

			var themStack = new StackLayout
			{
				BackgroundColor = itemColor,
				Margin = new Thickness(0)
			};
			themStack.Children.Add(themLabel);
			Grid.SetRow(themStack, 0);
			Grid.SetColumn(themStack, 0);

			var usLabel = new Label
			{
				BackgroundColor = itemColor,
				TextColor = Color.Black,
				FontAttributes = FontAttributes.Bold,
				FontSize = 20,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalOptions = LayoutOptions.Center,
				Padding = new Thickness(35, 0, 0, 0),
				Margin = new Thickness(0)
			};
			usLabel.SetBinding(Label.TextProperty, "UsValue");

			// Hidden label carries the row's Id so the delete handler can find it by StyleId
			// "lblId" among the button's siblings; renaming the StyleId or moving the label out of
			// usStack breaks deletion.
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
				BorderColor = Color.FromHex("#005F73"),
				BorderWidth = 3,
				BackgroundColor = itemColor,
				Margin = new Thickness(0, 5, 5, 5),
				CornerRadius = 13,
				WidthRequest = 35,
				HeightRequest = 30
			};
			// The same handler serves every row; the row it acts on comes from the sender's
			// surroundings, not from the subscription.
			imgBtnDel.Clicked += BtnDelete_Clicked;

			var usStack = new StackLayout
			{
				BackgroundColor = itemColor,
				Margin = new Thickness(0, 3, 0, 3),
				Orientation = StackOrientation.Horizontal
			};
			usStack.Children.Add(usLabel);
			usStack.Children.Add(lblId);
			usStack.Children.Add(imgBtnDel);
			Grid.SetRow(usStack, 0);
			Grid.SetColumn(usStack, 1);

			var gridItem = new Grid
			{
				StyleId = "GridItem",
				BackgroundColor = itemColor,
				HorizontalOptions = LayoutOptions.CenterAndExpand
			};
			// Two fixed 180-unit columns give a 360-unit row, so narrower screens clip the "us"
			// column.
			gridItem.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(180) });
			gridItem.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(180) });
			// The second 40-unit row holds no child, and the cell's Height of 40 shows only the
			// first.
			gridItem.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
			gridItem.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
			gridItem.Children.Add(themStack);
			gridItem.Children.Add(usStack);

			var itemStack = new StackLayout
			{
				Orientation = StackOrientation.Horizontal
			};
			itemStack.Children.Add(gridItem);

			return new ViewCell
			{
				Height = 40,
				View = itemStack
			};
		}
	}



}
