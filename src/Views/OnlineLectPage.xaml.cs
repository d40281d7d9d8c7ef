/*
 * Loads the online lecture list into the list view when the device is connected, and opens a
 * lecture's URL when its row is tapped. The constructor and pull-to-refresh both go through
 * LoadDatafromDB. That method toggles IsBusy and shows the no-data frame when the service returns
 * null.
 */
using BrilaLin.Base;
using BrilaLin.Contracts.Services.General;
using BrilaLin.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace BrilaLin.Views
{
	public partial class OnlineLectPage : BasePage
	{
		private int lstcount;

		public OnlineLectPage()
		{
			InitializeComponent();
			BindingContext = this;
			LoadData();
		}

		private void LoadData()
		{
			if (IsConnected())
			{
				BindingContext = this;
				LoadDatafromDB(ShowLoading: true);
			}
			else
			{
				DependencyService.Get<IMessage>().ShortTime("برجاء الاتصال بالانترنت ..");
				IsBusy = false;
			}
		}

		/// <summary>
		/// Declared async void, so callers cannot await it and its exceptions must be handled
		/// inside.
		/// </summary>
		private async void LoadDatafromDB(bool ShowLoading)
		{
			if (ShowLoading)
			{
				IsBusy = true;
			}
			LecturesBll _LecturesBLL = new LecturesBll();
			try
			{
				IEnumerable<OnlineLecture> activeOnlineLectures;
				// The stored property is compared as text with "False". Any other value requests
				// the visitor variant. A missing key throws and ends in the catch below.
				if (Application.Current.Properties["IsVisitor"].ToString() == bool.FalseString)
				{
					activeOnlineLectures = await _LecturesBLL.GetAllLecturesAsync(false);
				}
				else
				{
					activeOnlineLectures = await _LecturesBLL.GetAllLecturesAsync(true);
				}
				// An empty but non-null sequence still takes this branch, so the no-data frame
				// appears only for null.
				if (activeOnlineLectures != null)
				{
					lstcount = activeOnlineLectures.Count();
					NewsList.ItemsSource = activeOnlineLectures;
					if (ShowLoading)
					{
						IsBusy = false;
					}
				}
				else
				{
					Framenodata.IsVisible = true;
					lblnodata.Text = "لا توجد محاضرات في الوقت الحالي";
					NewsList.IsVisible = false;
					IsBusy = false;
				}
			}
			catch (Exception)
			{
				DependencyService.Get<IMessage>().ShortTime("Cannot retrieve online lecture data at this time , please try again later..");
				IsBusy = false;
			}
		}

		private void NewsList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			OnlineLecture onlineLecture = e.SelectedItem as OnlineLecture;
			if (onlineLecture != null)
			{
				if (onlineLecture.URL != null)
				{
					try
					{
						// Malformed URLs throw here and are ignored.
						Device.OpenUri(new Uri(onlineLecture.URL.Trim()));
					}
					catch (Exception)
					{
					}
				}
				// Clearing the selection lets the same row fire ItemSelected again. The re-entry
				// this causes carries a null item, which the check above skips.
				NewsList.SelectedItem = null;
			}
		}

		private async void LogData(string filename)
		{
			_ = new BaseBll();
			filename.Substring(filename.LastIndexOf("/"), filename.Length - filename.LastIndexOf("/")).Replace(".", "_").Replace("/", "");
		}

		private void NewsList_Refresh(object sender, EventArgs e)
		{
			if (IsConnected())
			{
				// Not awaited, so EndRefresh runs once the load first yields, before the data
				// arrives.
				LoadDatafromDB(ShowLoading: true);
				NewsList.EndRefresh();
				IsBusy = false;
			}
			else
			{
				DependencyService.Get<IMessage>().ShortTime("برجاء الاتصال بالانترنت ..");
				IsBusy = false;
				NewsList.EndRefresh();
			}
		}
	}
}
