/*
 * Shows a practice assignment one question at a time in a web view, after first clearing the
 * student's earlier answers. The constructor starts the deletion, which then loads question 1. The
 * previous and next buttons move the shared question counter and reload the page. Navigation
 * events dim the view and show a busy panel while a page loads, then restore the view or hide the
 * buttons and show a message.
 */
using BrilaLin.Base;
using BrilaLin.Contracts.Services.General;
using BrilaLin.Helpers;
using BrilaLin.Model;
using Syncfusion.SfBusyIndicator.XForms;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShowPractice : BasePage
    {
        Assignment ass;
        /// <summary>
        /// Read when the page is built, so the StudentID property must already hold an integer
        /// string or construction throws.
        /// </summary>
        int stdid = Int32.Parse(Application.Current.Properties["StudentID"].ToString());
        int qno;
        public ShowPractice(Assignment assignment)
        {
            InitializeComponent();
            if (assignment != null)
            {
                ass = assignment;
                qno = 1;
                // Not awaited, so the constructor returns before the first question loads.
                DeleteAnswers();
            }
        }
        async void ShowQuestions(int qno)
        {

            // Setting Source starts a navigation, which raises web_Navigating and later
            // web_Navigated.
            web.Source = "http://practice.example/TakePractice/ShowQuestion?qno=" + qno.ToString() + "&pid=" + Security.Encrypt(ass.ID.ToString()) + "&studentid=" + stdid.ToString();


        }
        async void DeleteAnswers()
        {
            var pr = new PracticeBll();
            // The first question shows once the old answers are gone, or when deleting them fails.
            try
            {
                await pr.DeleteStudentAnswer(ass.ID, stdid);
            }
            catch (Exception)
            {
            }
            ShowQuestions(qno);
        }
        void btnprev_Clicked(object sender, System.EventArgs e)
        {
            if (qno > 1)
            {
                qno--;
                ShowQuestions(qno);
            }
        }
        void btnnext_Clicked(object sender, System.EventArgs e)
        {
            // With 5 questions, qno moves up to 5, and the next click then shows a short message
            // instead.
            if (qno < ass.NoofQuestions)
            {
                qno++;
                ShowQuestions(qno);
            }
            else if (qno == ass.NoofQuestions)
            {


                DependencyService.Get<IMessage>().ShortTime("انتهت الاسئلة");
            }

        }
        void web_Navigating(System.Object sender, Xamarin.Forms.WebNavigatingEventArgs e)
        {
            web.Opacity = 0.2;
            stkbusy.IsVisible = true;

        }
        void web_Navigated(System.Object sender, Xamarin.Forms.WebNavigatedEventArgs e)
        {
            if (e.Result == WebNavigationResult.Success)
            {
                stkbusy.IsVisible = false;
                // The buttons become visible only after a page loads successfully.
                stkbut.IsVisible = true;
                web.Opacity = 1;
            }
            else if (e.Result == WebNavigationResult.Failure || e.Result == WebNavigationResult.Timeout)
            {
                stkbusy.IsVisible = false;
                stkbut.IsVisible = false;
                DependencyService.Get<IMessage>().ShortTime("حدث خطأ ..يرجي المحاولة لاحقاً");

            }
            // Runs for every result, including a cancelled navigation.
            stkbusy.IsVisible = false;

        }
    }
}
