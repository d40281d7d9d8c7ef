/*
 * Keeps a video quality switch in step with the "Hquality" application property and
 * Settings.LastUsedHquality, and swaps the app's resource dictionary between dark and light
 * themes.
 */
using BrilaLin.Themes;
using BrilaLin.Utility;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaLin.Views
{
	public partial class SettingPage : BasePage
	{
		public SettingPage()
		{
			InitializeComponent();
			// A missing or null value leaves the switch on; otherwise only the text "True" turns
			// it on.
			if (Application.Current.Properties.ContainsKey("Hquality") && Application.Current.Properties["Hquality"]!=null)
			{
				if (Application.Current.Properties["Hquality"].ToString() == "True")
				{
					switchVideo.IsToggled = true;
				}
				else {
					switchVideo.IsToggled = false;
				}
			}
			else
			{
				switchVideo.IsToggled = true;

			}
		}
		
		void switchVideo_Toggled(object sender, global::Xamarin.Forms.ToggledEventArgs e)
        {
			if (switchVideo.IsToggled)
			{
				// Stored as text so the constructor's comparison with "True" matches on the next
				// load.
				Application.Current.Properties["Hquality"] = "True";
				Settings.LastUsedHquality = "True";
			}
			else 
			{
				Application.Current.Properties["Hquality"] = "False";
				Settings.LastUsedHquality = "False";

			}

		}
		void SetTheme(App.Theme mode)
		{
			// Skips when that theme is already active, so resources are replaced only on a real
			// change; any mode other than Dark counts as light.
			if (mode == App.Theme.Dark)
			{
				if (App.AppTheme == App.Theme.Dark)
					return;
				Application.Current.Resources = new DarkTheme();
			}
			else
			{
				if (App.AppTheme != App.Theme.Dark)
					return;
				Application.Current.Resources = new LightTheme();
			}

			App.AppTheme = mode;
		}
	}
}
