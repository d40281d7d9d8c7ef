/*
 * Shows one course's details on a page and sends the user on to its videos, documents, practice, a
 * chat link or the system share sheet. The constructor keeps the course and fills the labels
 * through LoadData, which also starts an unawaited check that sets the group button's visibility.
 * The video, document and practice buttons share one gate. Non-visitors have their device
 * validated first and move on only when the IsDeviceValid application property then reads "True";
 * visitors go straight through. The handlers share the course field and the application properties
 * StudentID, IsVisitor and IsDeviceValid.
 */
using System;
using BrilaLin.Contracts.Services.General;
using BrilaLin.Helpers;
using BrilaLin.Model;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BrilaLin.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CourseDetails : ContentPage
    {
        /// <summary>
        /// The course given to the constructor; every handler below reads from it.
        /// </summary>
        Course course;
        public CourseDetails(Course c)
        {
            InitializeComponent();
            course = c;
            this.BindingContext = this;
            // LoadData writes to named controls, so it must follow InitializeComponent.
            LoadData(c);
        }

        void LoadData(Course c)
        {
            // The image and the group check share one try, so a bad ImageURL or an unparsable
            // StudentID skips the check and leaves the button as declared in XAML, while the label
            // filling below still runs.
            try
            {
                imgcourse.Source = ImageSource.FromUri(new Uri(c.ImageURL));
                // chkWhatsapp is async void and not awaited, so the button's visibility may change
                // after the labels are already set.
                chkWhatsapp(int.Parse(Application.Current.Properties["StudentID"].ToString()));
            }
            catch (Exception)
            {
            }
            lblcode.Text = c.Code;
            lbldescription.Text = c.Description;
            lbltitle.Text = c.TitleAr;
            lblinstructor.Text = c.InstructorName;
            lblinstructormob.Text = c.InstructorMobile;
            lblinstructoremail.Text = c.InstructorEmail;
            lblnoofvedios.Text = c.NoofVedios.ToString();
        }

        async void chkWhatsapp(int studentid)
        {
            Base.CourseBll courseBll = new Base.CourseBll();
            // The group button shows only when both hold: the student is assigned this course and
            // the course has ShowWhatsapp set; otherwise, or when the check fails, it is hidden.
            try
            {
                // Because && evaluates left to right, the remote assignment check is awaited
                // before ShowWhatsapp is read, even when that flag is false.
                if (await courseBll.ChkIsCoursesAssignedToStudent(studentid,course.ID)  && course.ShowWhatsapp)
                {
                    btngroup.IsVisible = true;
                }
                else
                {
                    btngroup.IsVisible = false;
                }
            }
            catch (Exception)
            {
                btngroup.IsVisible = false;
            }

        }

        async void Btncontent_Clicked(object sender, EventArgs e)
        {
            Base.StudentBll studentBll = new Base.StudentBll();
            // The visitor flag is compared as text: only the exact string "False" leads to device
            // validation, and any other value takes the visitor path.
            if (Application.Current.Properties["IsVisitor"].ToString() == "False")
            {
                // IsDeviceValid is read only after this awaited call completes.
                await studentBll.ValidateDevice(int.Parse(Utility.Settings.LastUsedStudentID));

                if (Application.Current.Properties["IsDeviceValid"].ToString() == "True")
                {
                    await Navigation.PushAsync(new TabVedio(course));
                }
                else
                {
                    // If the device is not valid, a long toast is shown and no page is opened.
                    DependencyService.Get<IMessage>().LongTime("تم تفعيل حسابك على جهاز اخر ");
                }
            }
            else
            {
                await Navigation.PushAsync(new TabVedio(course));
            }

        }

        async void Btngroup_Clicked(object sender, EventArgs e)
        {
            Base.CourseBll courseBll = new Base.CourseBll();
            var model = await courseBll.GetCoursePhone(course.ID);
            // The second lookup's StudentPhone serves only as a fallback for the first.
            var model2 = await courseBll.GetCourseEmail(course.ID);


            // Null, empty or "-" all count as no phone. For example, a "-" from the first lookup
            // is replaced by the second lookup's value.
            if (model.StudentPhone == null || model.StudentPhone == "" || model.StudentPhone == "-")
            {
                model.StudentPhone = model2.StudentPhone;

            }

            // This is checked again after the fallback. If neither lookup gives a usable number,
            // the alert below is shown instead of opening a link.
            if (model.StudentPhone != null && model.StudentPhone != "" && model.StudentPhone != "-")
            {

                // The phone is placed in the send link as is, followed by an empty text parameter.
                var whatsapp = "https://api.whatsapp.com/send?phone=" + model.StudentPhone + "&text=";

                string uri = string.Format("" + whatsapp,
                Uri.EscapeUriString("ادخل رسالة . . . "));
                await Launcher.OpenAsync(new Uri(uri));
            }
            else
            {
                await DisplayAlert("رسالة", "عفوآ لايوجد رقم هاتف الخاص بك لدينا ام انه غير صحيح .. يرجى التأكد منه اولا او مراسلتنا من خلال رقم اخر لتصحيحه", "حسنآ");
            }

        }

        void Btnshare_Clicked(object sender, EventArgs e)
        {
            Share();
        }


        async void Share()
        {
            Base.ShareAppBll s = new Base.ShareAppBll();

            try
            {

                var mess = new Plugin.Share.Abstractions.ShareMessage();
                var appdetails = new Model.ShareApp();

                // The shared text joins the title, the code in parentheses, the description and
                // the instructor's name and mobile.
                mess.Text = course.TitleAr + " (" + course.Code + ") \n" + course.Description + "\n" +
                    "للإشتراك فى المادة يمكنك التواصل مع " + course.InstructorName + " " + course.InstructorMobile;


                var shareaddress = "";

                // If fetching the address fails, it stays empty and sharing still goes ahead.
                try
                {
                    shareaddress = await s.GetConstants(1);
                }
                catch (Exception)
                {

                }


                mess.Text = mess.Text + shareaddress;

                await Xamarin.Essentials.Share.RequestAsync(new ShareTextRequest
                {
                    Title = "Share",
                    Text = mess.Text
                });
            }
            catch (Exception ex)
            {
                // Any other failure in building or sending the share is shown as a short toast
                // with the exception message.
                DependencyService.Get<IMessage>().ShortTime(ex.Message);
                IsBusy = false;
            }
        }

        async void btndocs_Clicked(object sender, EventArgs e)
        {
            Base.StudentBll studentBll = new Base.StudentBll();
            if (Application.Current.Properties["IsVisitor"].ToString() == "False")
            {
                await studentBll.ValidateDevice(int.Parse(Utility.Settings.LastUsedStudentID));

                if (Application.Current.Properties["IsDeviceValid"].ToString() == "True")
                {
                    // This uses the same device gate as Btncontent_Clicked, but it opens
                    // DocumentsPage.
                    await Navigation.PushAsync(new DocumentsPage(course));
                }
                else
                {
                    DependencyService.Get<IMessage>().LongTime("تم تفعيل حسابك على جهاز اخر ");
                }
            }
            else
            {
                await Navigation.PushAsync(new DocumentsPage(course));
            }
        }

        async void btnpractice_Clicked(object sender, EventArgs e)
        {
            Base.StudentBll studentBll = new Base.StudentBll();
            if (Application.Current.Properties["IsVisitor"].ToString() == "False")
            {
                await studentBll.ValidateDevice(int.Parse(Utility.Settings.LastUsedStudentID));

                if (Application.Current.Properties["IsDeviceValid"].ToString() == "True")
                {
                    // This uses the same device gate as Btncontent_Clicked, but it opens
                    // PracticePage.
                    await Navigation.PushAsync(new PracticePage(course));
                }
                else
                {
                    DependencyService.Get<IMessage>().LongTime("تم تفعيل حسابك على جهاز اخر ");
                }
            }
            else
            {
                await Navigation.PushAsync(new PracticePage(course));
            }
        }
    }
}
