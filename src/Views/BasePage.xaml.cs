/*
 * Base page for the app's screens: it confirms exit on back press for listed pages, checks
 * connectivity, screen count and device blacklisting, and logs errors to the server. A back press
 * on a listed page that was not opened from a notification is consumed and shows an exit prompt.
 * Both the screen check and the blacklist check end the session the same way. They clear the
 * stored student settings and then close the app through the ICloseApp dependency service.
 * Failures from the blacklist call, the close call and error logging are swallowed.
 */
using BrilaLin.Base;
using BrilaLin.Base.Annotations;
using BrilaLin.Contracts.Services.General;
using BrilaLin.Model;
using BrilaLin.Services.General;
using BrilaLin.Utility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace BrilaLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasePage : ContentPage, INotifyPropertyChanged
    {
        /// <summary>
        /// Runtime type names of the pages where a back press shows the exit prompt instead of
        /// navigating back.
        /// </summary>
        List<string> lsttPagesNames;
        bool isOpenedFromNotificationPage;
        public bool IsOpenedFromNotificationPage {
            get => isOpenedFromNotificationPage;
            set
            {
                isOpenedFromNotificationPage = value;
                OnPropertyChanged(nameof(IsOpenedFromNotificationPage));
            }
        }
        /// <summary>
        /// Hides the inherited event, and OnPropertyChanged raises only this one.
        /// </summary>
        public new event PropertyChangedEventHandler PropertyChanged;
        bool _isBusy = false;
        public bool IsBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                _isBusy = value;

                OnPropertyChanged(nameof(IsBusy));
            }
        }


        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public BasePage()
        {
            InitializeComponent();

            lsttPagesNames = new List<string>();
            lsttPagesNames.Add("About");
            lsttPagesNames.Add("ChangePasswordPage");
            lsttPagesNames.Add("CourseCataloge");
            lsttPagesNames.Add("MyCourseList");
            lsttPagesNames.Add("NotifyPage");
            lsttPagesNames.Add("PrivacyPage");
        }
        /// <summary>
        /// Starts false and is only ever set to true, so once a press qualifies, every later back
        /// press on this instance is also consumed.
        /// </summary>
        bool exittconf = false;
        protected override bool OnBackButtonPressed()
        {

            // Uses the runtime subclass name, so a derived page named "About" matches, while
            // BasePage itself never does and keeps default back handling.
            string cuname = this.GetType().Name;
            if (!lsttPagesNames.FindIndex(x => x.Equals(cuname)).Equals(-1) && IsOpenedFromNotificationPage == false)
            {
                exittconf = true;
                // Not awaited: the method returns true at once, blocking back navigation while the
                // prompt is open.
                ChckExit();
            }


            return exittconf;
        }
        async void ChckExit()
        {
            // DisplayAlert returns true for the accept button; cancelling leaves the page as it
            // is.
            if (await DisplayAlert("RALROTEC Academy", "هل تود الخروج من التطبيق؟", "نعم", "لا"))
            {
                try
                {
                    Settings.LastUsedStudentID = null;
                    Settings.LastUsedIsVisitor = null;
                    DependencyService.Get<ICloseApp>().CloseApp();
                }
                catch (Exception)
                {
                }

            }
        }
        /// <summary>
        /// Creates a new ConnectionService on each call and returns its IsConnected value.
        /// </summary>
        public bool IsConnected()
        {

            ConnectionService ns = new ConnectionService();
            if (ns.IsConnected)
            {
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Any count above one shows an alert, clears every stored student setting and closes the
        /// app.
        /// </summary>
        public async void ChkNoofDisplays()
        {
            if (Constants.NoofDisplayScreens > 1)
            {
                await DisplayAlert("RALROTEC Academy", "غير مسموح بتشغيل التطبيق علي اكثر من شاشه عرض", "موافق");
                Settings.LastUsedStudentID = null;
                Settings.LastUsedStudentEmail = null;
                Settings.LastUsedStudentName = null;
                Settings.LastUsedStudentMask = null;
                Settings.LastUsedIsVisitor = null;
                DependencyService.Get<ICloseApp>().CloseApp();

                // Resets the count after the close request, so a later call while the app still
                // runs does not show the alert again.
                Constants.NoofDisplayScreens = 1;
            }

        }
        public async void ChkIsBlackList()
        {
            StudentBll sbll = new StudentBll();
            DeviceData dd = DependencyService.Get<IDeviceData>().GetDeviceData();
            // The device data is replaced by the server's answer for the current student; a failed
            // call leaves it as not blacklisted.
            try
            {
                // Reading the missing key "StudentID" throws inside the try, so the check falls
                // back to the device's own data.
                dd= await sbll.CheckIsBlackListDevice(Application.Current.Properties["StudentID"].ToString(),dd);
            }
            catch (Exception)
            {
            }
            if (dd.IsBlackList)
            {
                await DisplayAlert("RALROTEC Academy", "هذا الاصدار يحتوي علي بعض المميزات التي لا تتوافق مع جهازك .. فضلا تواصل مع الدعم الفني", "موافق");
                Settings.LastUsedStudentID = null;
                Settings.LastUsedStudentEmail = null;
                Settings.LastUsedStudentName = null;
                Settings.LastUsedStudentMask = null;
                Settings.LastUsedIsVisitor = null;
                DependencyService.Get<ICloseApp>().CloseApp();
            }

        }
        /// <summary>
        /// Sends the exception text and page name with the current student ID; nothing is returned
        /// or rethrown.
        /// </summary>
        public async void InsApplogError(string ex,string  pg)
        {

            AppLogBll ab = new AppLogBll();
            AppError ae = new AppError();
            ae.Exception = ex;
            ae.PageName = pg;
            try
            {

                // A missing key or a null value is logged as -1.
                if (Application.Current.Properties.ContainsKey("StudentID") && Application.Current.Properties["StudentID"] != null)
                {
                    // A non-numeric stored ID makes int.Parse throw, which the catch swallows, so
                    // no log entry is sent.
                    ae.StudentID = int.Parse(Application.Current.Properties["StudentID"].ToString());
                }
                else
                {
                    ae.StudentID =  -1;
                }
                await ab.InsertLogData(ae);
            }
            catch (Exception)
            {
            }
        }
    }
}
