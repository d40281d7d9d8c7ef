/*
 * Shows the practice assignments for one course, or for ID 0 when no course is given, and opens a
 * ShowPractice page for the one the user taps. The constructor and pull-to-refresh both check
 * connectivity and then call LoadDatafromDB. When offline, they show a short message instead.
 * LoadDatafromDB fetches the list through PracticeBll and either binds it or shows the no-data
 * frame. IsBusy is the shared loading flag across these paths.
 */
using System;
using BrilaLin.Base;
using BrilaLin.Contracts.Services.General;
using BrilaLin.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace BrilaLin.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PracticePage : BasePage
{
	/// <summary>
	/// Kept so that a refresh reloads the same course.
	/// </summary>
	private Course course;

	public PracticePage(Course c)
	{
		InitializeComponent();
		BindingContext = this;
		course = c;
		LoadData(c);
	}

	private void LoadData(Course c)
	{
		if (IsConnected())
		{
			BindingContext = this;
			LoadDatafromDB(c, ShowLoading: true);
		}
		else
		{
			DependencyService.Get<IMessage>().ShortTime("برجاء الاتصال بالانترنت ..");
			IsBusy = false;
		}
	}

	private async void LoadDatafromDB(Course c, bool ShowLoading)
	{
		if (ShowLoading)
		{
			IsBusy = true;
		}
		PracticeBll b = new PracticeBll();
		try
		{
			bool OnlyForOnlineCourses = true;
			// The online-only restriction is lifted only when the stored flag is exactly "False".
			// A missing key throws, and the catch below handles it.
			if (Xamarin.Forms.Application.Current.Properties["IsVisitor"].ToString() == "False")
			{
				OnlyForOnlineCourses = false;
			}
			System.Collections.Generic.IEnumerable<Assignment> result = c == null ? await b.GetAllPractices(0, OnlyForOnlineCourses) : await b.GetAllPractices(c.ID, OnlyForOnlineCourses);
			// An empty but non-null result is still bound to the list, so the no-data frame
			// appears only when the result is null.
			if (result != null)
			{
				NewsList.ItemsSource = result;
				if (ShowLoading)
				{
					IsBusy = false;
				}
			}
			else
			{
				Framenodata.IsVisible = true;
				lblnodata.Text = "لا توجد تدريبات في الوقت الحالي";
				NewsList.IsVisible = false;
				IsBusy = false;
			}
		}
		catch (Exception)
		{
			DependencyService.Get<IMessage>().ShortTime("غير قادر على عرض التدريبات ..برجاء المحاولة لاحقاً");
			IsBusy = false;
		}
	}

	private void NewsList_ItemSelected(object sender, SelectedItemChangedEventArgs e)
	{
		if (e.SelectedItem is Assignment s)
		{
			Navigation.PushAsync(new ShowPractice(s));
			// Clearing the selection lets the same item open again, since ItemSelected fires only
			// when the selection changes.
			NewsList.SelectedItem = null;
		}
	}

	private async void LogData(string filename)
	{
		new BaseBll();
		filename.Substring(filename.LastIndexOf("/"), filename.Length - filename.LastIndexOf("/")).Replace(".", "_").Replace("/", "");
	}

	private void NewsList_Refresh(object sender, EventArgs e)
	{
		if (IsConnected())
		{
			LoadDatafromDB(course, ShowLoading: true);
			// LoadDatafromDB is async void, so these lines run once its first await yields, before
			// the new data is bound.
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
