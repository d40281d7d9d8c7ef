/*
 * Holds the user-facing message texts as string constants, grouped by screen: login and device
 * checks, content pages, contact actions, student pages, password changes and empty lists. Callers
 * read them as Alert.Name to fill dialogs and labels, so the class keeps no state and needs no
 * instance. Some texts are Arabic and some English, so the language a screen shows depends on
 * which constant it picks.
 */
namespace BrilaLin.Alerts
{
  /// <summary>
  /// Every member is const, so the C# compiler copies each value into the code that reads it. After
  /// editing a text, every assembly that uses it must be rebuilt, or it keeps showing the old
  /// value.
  /// </summary>
  public  class Alert
    {
        /// <summary>
        /// English title for error dialogs, while many of the message bodies below are Arabic.
        /// </summary>
        public const string ErrorBoxTitle = "Error";


        //Login 
        public const string NoInternet = "برجاء الاتصال بالانترنت ..";
        public const string NotActiveUserError = "الحساب غير مفعل .";
        public const string NoCoursesAvailaible= "لا توجد مواد مخصصة لك";
        public const string CourseContentNotAllowed = "انت غير مشترك فى هذه المادة";
        //login
        public const string NotAllowedDevice = "تم تفعيل حسابك على جهاز اخر ";
        public const string NoVedios = "لا يوجد محاضرات متاحة لهذه المادة ";
        public const string EmulatorNotAllowed = "Not Valid on Emulator";


        // For Components
        // News Page
        public const string NewsPageError = "غير قادر على استرجاع البيانات ..برجاء المحاولة لاحقاً";
        //Events page
        public const string EventsPageError = "Cannot retrieve events at this time , please try again later..";
        // Notifications page
        public const string NotificationsPageError = "Cannot retrieve notifications at this time , please try again later..";
        // Documents page
        public const string DocumentsPageError = "Cannot retrieve documents at this time , please try again later..";
        //Oline Lectures page
        public const string onlineLectPageError = "Cannot retrieve online lecture data at this time , please try again later..";
        //contacts page
        public const string ContactsPageError = "Cannot retrieve contacts at this time , please try again later..";
        // Call-SMS-Email page
        public const string PhoneCallNotSupportedError = "Your device cannot call number..";
        public const string SendSMSNotSupportedErorr = "Your device cannot send sms..";
        public const string SendEmailNotSupportedErorr = "Please configure your email..";

        // Student App
        // student profile page

        public const string StudentProfileError = "App Cannot retrieve student profile, please try again later..";
        // student bus page
        public const string StudentBusDataError = "App Cannot retrieve bus data , please try again later..";
        // student schedule page
        public const string StudentScheduleError = "App Cannot retrieve schedule data , please try again later..";
        //student marks 
        public const string StudentMarksError = "App Cannot retrieve student marks, please try again later..";
        //student ABCENSE
        public const string StudentAbsError = "App Cannot retrieve  absence , please try again later..";
        //Student documents 
        public const string StudentDocsError = "App Cannot retrieve documents list  , please try again later..";




        /// <summary>
        /// Login form messages, separate from the login group above. All three are Arabic.
        /// </summary>
        public const string ChkUserPassError = "برجاء ادخال اسم المستخدم وكلمة المرور";
        public const string UserPassNotValidError = "اسم المستخدم/ كلمة المرور غير صحيحة";
        public const string LoginPageError = "حدث خطأ ..يرجي المحاولة لاحقاً";
        public const string PracticePageError = "غير قادر على عرض التدريبات ..برجاء المحاولة لاحقاً";

        /// <summary>
        /// English prompts for the email step. The two constants after it cover a malformed address
        /// and a request that could not be sent.
        /// </summary>
        public const string ChkEmailError = "Please enter your registered email ..";

        public const string EmailNotValidError ="Email not valid!..";
        public const string EmailPageError = "Cannot send request , please try again later..";
        // change passwoed
        public const string CurrentPassNotValidError = "Please enter your current password correctly.";
        public const string NewPassNotValidError = "أدخل كلمة المرور";
        public const string NewPassConfirmation = "أدخل تأكيد كلمة المرور";
        public const string NewPassNotMatched = "كلمات المرور غير متطابقة";
        public const string SamePassword = "The new and old password should not be the same..";
        /// <summary>
        /// The six-character figure exists only in this text. Any length check that shows this
        /// message must use the same number, or the message will mislead.
        /// </summary>
        public const string NewPassSmall = "Password should not be leass than 6 charachters..";
        public const string ChangePassSuccess = "تم تغيير كلمة المرور بنجاح";
        public const string ChangePassError = "لم يتم تغيير كلمة المرور ..برجاءالمحاولة لاحقاً";

        /// <summary>
        /// These texts say that there is nothing to show, rather than that loading failed. They are
        /// meant for lists that come back with no items.
        /// </summary>
        public const string NoDataLectures = "لا توجد محاضرات في الوقت الحالي";
        public const string NoDataNotification= "لا توجد لديك اشعارات";
        public const string NoDataDocuments= "لا توجد ملفات للمادة";
        public const string NoDataPractice = "لا توجد تدريبات في الوقت الحالي";

        public const string QuestionFinished = "انتهت الاسئلة";
        public const string Blacklismessage = "هذا الاصدار يحتوي علي بعض المميزات التي لا تتوافق مع جهازك .. فضلا تواصل مع الدعم الفني";
        public const string ScreenSmart = "غير مسموح بتشغيل التطبيق علي اكثر من شاشه عرض";
        public const string NoFreeVideos = "لا يوجد محاضرات مجانيه لهذه المادة";
    }
}
