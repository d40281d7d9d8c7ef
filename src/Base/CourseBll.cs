/*
 * Supplies course and video data to views, either from fixed in-memory sample lists or from a
 * remote web API reached through one repository instance per object. Each remote method builds a
 * query string from its arguments, awaits the repository's generic GET with the type to read the
 * response into, and returns the result. The list-returning remote methods first convert the
 * result with ToObservableCollection and store it in Courseslstt or Vediolstt, whose setters raise
 * change notifications for bound views. Because GetAllCourses and GetCoursesByStudent write the
 * same property, whichever request finishes last decides what a bound view shows. The sample-data
 * methods make no request and change no shared state.
 */
using BrilaLin.Extensions;
using BrilaLin.Model;
using BrilaLin.Repository;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace BrilaLin.Base
{
    /// <summary>
    /// Holds the two bindable collections filled by the remote methods and the repository those
    /// methods call through. It inherits OnPropertyChanged from BaseBll. Each instance has its own
    /// repository and its own collections, so a view sees a result only if it is bound to the same
    /// instance whose method was awaited.
    /// </summary>
    public class CourseBll : BaseBll
    {
        /// <summary>
        /// Created once per CourseBll when the object is constructed, and reused by every remote
        /// method below. Each call passes the full URL plus a second string argument. That argument
        /// is an empty string everywhere except GetVedios, which forwards the caller's auth value.
        /// </summary>
        GenericRepository _genericRepository = new GenericRepository();
        /// <summary>
        /// Backing field for Courseslstt. It stays null until a course-fetching method completes or
        /// a caller assigns the property, so a binding that reads it earlier gets null rather than
        /// an empty collection.
        /// </summary>
        private ObservableCollection<Course> _courses;

        /// <summary>
        /// Bindable course collection shared by GetAllCourses and GetCoursesByStudent. Each of them
        /// replaces the whole collection instead of adding to it. After two overlapping calls, the
        /// view therefore shows the result of whichever awaited request finished last, whatever
        /// order the calls were started in.
        /// </summary>
        public ObservableCollection<Course> Courseslstt
        {
            get
            {
                return _courses;
            }
            set
            {
                _courses = value;
                // The string must match the property name exactly, because bindings listen for
                // that name; renaming the property without updating this text leaves views showing
                // stale data. The notification fires on every assignment, even when the same
                // collection instance is assigned again.
                OnPropertyChanged("Courseslstt");
            }
        }

        /// <summary>
        /// Backing field for Vediolstt. It is null until GetVedios completes or the property is
        /// assigned.
        /// </summary>
        private ObservableCollection<Video> _vedios;

        /// <summary>
        /// Bindable video collection. Within this class, only GetVedios writes it; GetAllVedios
        /// returns its own list and never touches this property.
        /// </summary>
        public ObservableCollection<Video> Vediolstt
        {
            get
            {
                return _vedios;
            }
            set
            {
                _vedios = value;
                // As with Courseslstt, this literal must equal the property name for bound views
                // to refresh after a new video list is assigned.
                OnPropertyChanged("Vediolstt");
            }
        }


        /// <summary>
        /// Builds a fixed in-memory catalogue on every call and returns the entries whose
        /// CategoryID equals catid, without any network access. The list holds the same six course
        /// definitions four times over, so matches repeat. catid 1 returns eight courses (IDs 1 and
        /// 2, four times each), catid 2 returns twelve (IDs 3, 4 and 5), catid 3 returns four (ID
        /// 6), and any other value returns an empty list, not null.
        /// </summary>
        public List<Course> GetAllCoursesStatic(int catid)
        {
            List<Course> _list = new List<Course>
            {
                new Course
                {
                    // Only the entries with ID 1 set ShowWhatsapp and WhatsappAddress; the other
                    // courses leave both at the Course model's defaults. The entries with IDs 5
                    // and 6 also leave the instructor name, mobile and email unset, so views
                    // showing these samples meet both filled and unfilled contact fields.
                    ID=1,
                    TitleAr="health care Managment",
                    CategoryID=1,
                    InstructorName="Instructor One",
                    InstructorMobile="0500000000",
                    InstructorEmail="instructor1@mail.example",
                    Code="HCM101",
                    Level="Level 6",
                    ShowWhatsapp=true,
                    WhatsappAddress="https://chat.whatsapp.com/INVITE_CODE",
                    Description="الاداره الصحيه هو علم يشمل دور المدير والقائد والفرق بينهما، كيفية تحفيز الموظفين، السلوك التنظيمي، التخطيط الإستراتيجي، العمل الجماعي، والقانون والإحتيال.",
                    ImageURL="https://images.unsplash.com/photo-1530453029958-05ad3266af54?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=737&q=80"
                },
                new Course
                {
                    ID=2,
                    TitleAr="Material and child health",
                    CategoryID=1,
                    InstructorName="Instructor Two",
                    InstructorMobile="0500000000",
                    InstructorEmail="instructor2@mail.example",
                    Code="PHC131",
                    Level="Level 6",
                    Description="علم الأوبئة  هو دراسة توزيع ومحددات الأمراض ، والظروف الصحية ، أو الأحداث بين السكان. ",
                    ImageURL="https://images.unsplash.com/photo-1485470733090-0aae1788d5af?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=791&q=80"
                },
                new Course
                {
                    ID=3,
                    TitleAr="Pathophysiology of Disease",
                    CategoryID=2,
                    Code="PHC 373",
                    Level="Level 5",
                    InstructorName="Instructor Two",
                    InstructorMobile="0500000000",
                    InstructorEmail="instructor2@mail.example",
                    Description="علم الأمراض هو علم يدرس المرض بجميع نواحيه من حيث أسباب المرض ، أعراضه، العوامل المساعدة علي حدوثه، كيفية حدوثه… دراستنا ستعتمد علي معرفة التركيب التشريحي و التركيب الوظيفي لأجزاء الانسان و من ثم دراسة الأمراض الخاصة بكل جزء أو منطقة" +
                    " علم الأمراض هو علم يدرس المرض بجميع نواحيه من حيث أسباب المرض ، أعراضه، العوامل المساعدة علي حدوثه، كيفية حدوثه… دراستنا ستعتمد علي معرفة التركيب التشريحي و التركيب الوظيفي لأجزاء الانسان و من ثم دراسة الأمراض الخاصة بكل جزء أو منطقة " +
                    " ",
                    ImageURL="https://images.unsplash.com/photo-1530453029958-05ad3266af54?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=737&q=80"
                },
                new Course
                {
                    ID=4,
                    TitleAr="Hospital Epidemiology and Infection Control",
                    CategoryID=2,
                    Code="PHC 231",InstructorName="Instructor Two",
                    InstructorMobile="0500000000",
                    InstructorEmail="instructor2@mail.example",
                    Level="Level 5",
                    Description="هو امتداد لعلم الأوبئة، يختص بدراسة جميع نواحي علم الأوبئة و لكن علي مستوي المستشفيات و المؤسسات الصحية Hospital epidemiology",
                    ImageURL="https://images.unsplash.com/photo-1485470733090-0aae1788d5af?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=791&q=80"
                },
                new Course
                {
                    ID=5,
                    TitleAr="Maternal and Child Health",
                    CategoryID=2,
                    Code="PHC 373",
                    Level="Level 7",
                    Description="هذه المادة تتحدث عن صحة الأم والطفل وتشمل العبء العالمي للأمراض بين الأمهات والأطفال ودور البيئة وتشمل أيضا السياسات والبرامج الصحية التي يجب اتباعها وتطبيقها لصحة الأم والطفل.",
                    ImageURL="https://images.unsplash.com/photo-1530453029958-05ad3266af54?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=737&q=80"
                },
                new Course
                {
                    ID=6,
                    TitleAr="Advanced Epidemiology",
                    CategoryID=3,
                    Code="PHC 332",
                    Level="Level 8",
                    Description="تتحدث هذه المادة عن مجموعة واسعة من المفاهيم والأساليب بما في ذلك المقاييس الوبائية للحوادث والأثر وتحليل البيانات وتغطي فصول الموضوعات الخاصة مراقبة الأمراض وعلم الأوبئة المعدية وعلم الأوبئة الاجتماعي. ",
                    ImageURL="https://images.unsplash.com/photo-1485470733090-0aae1788d5af?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=791&q=80"
                },
                 new Course
                {
                    ID=1,
                    TitleAr="health care Managment",
                    CategoryID=1,
                    InstructorName="Instructor One",
                    InstructorMobile="0500000000",
                    InstructorEmail="instructor1@mail.example",
                    Code="HCM101",
                    Level="Level 6",
                    ShowWhatsapp=true,
                    WhatsappAddress="https://chat.whatsapp.com/INVITE_CODE",
                    Description="الاداره الصحيه هو علم يشمل دور المدير والقائد والفرق بينهما، كيفية تحفيز الموظفين، السلوك التنظيمي، التخطيط الإستراتيجي، العمل الجماعي، والقانون والإحتيال.",
                    ImageURL="https://images.unsplash.com/photo-1530453029958-05ad3266af54?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=737&q=80"
                },
                new Course
                {
                    ID=2,
                    TitleAr="Material and child health",
                    CategoryID=1,
                    InstructorName="Instructor Two",
                    InstructorMobile="0500000000",
                    InstructorEmail="instructor2@mail.example",
                    Code="PHC131",
                    Level="Level 6",
                    Description="علم الأوبئة  هو دراسة توزيع ومحددات الأمراض ، والظروف الصحية ، أو الأحداث بين السكان. ",
                    ImageURL="https://images.unsplash.com/photo-1485470733090-0aae1788d5af?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=791&q=80"
                },
                new Course
                {
                    ID=3,
                    TitleAr="Pathophysiology of Disease",
                    CategoryID=2,
                    Code="PHC 373",
                    Level="Level 5",
                    InstructorName="Instructor Two",
                    InstructorMobile="0500000000",
                    InstructorEmail="instructor2@mail.example",
                    Description="علم الأمراض هو علم يدرس المرض بجميع نواحيه من حيث أسباب المرض ، أعراضه، العوامل المساعدة علي حدوثه، كيفية حدوثه… دراستنا ستعتمد علي معرفة التركيب التشريحي و التركيب الوظيفي لأجزاء الانسان و من ثم دراسة الأمراض الخاصة بكل جزء أو منطقة" +
                    " علم الأمراض هو علم يدرس المرض بجميع نواحيه من حيث أسباب المرض ، أعراضه، العوامل المساعدة علي حدوثه، كيفية حدوثه… دراستنا ستعتمد علي معرفة التركيب التشريحي و التركيب الوظيفي لأجزاء الانسان و من ثم دراسة الأمراض الخاصة بكل جزء أو منطقة " +
                    " ",
                    ImageURL="https://images.unsplash.com/photo-1530453029958-05ad3266af54?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=737&q=80"
                },
                new Course
                {
                    ID=4,
                    TitleAr="Hospital Epidemiology and Infection Control",
                    CategoryID=2,
                    Code="PHC 231",
                    InstructorName="Instructor Two",
                    InstructorMobile="0500000000",
                    InstructorEmail="instructor2@mail.example",
                    Level="Level 5",
                    Description="هو امتداد لعلم الأوبئة، يختص بدراسة جميع نواحي علم الأوبئة و لكن علي مستوي المستشفيات و المؤسسات الصحية Hospital epidemiology",
                    ImageURL="https://images.unsplash.com/photo-1485470733090-0aae1788d5af?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=791&q=80"
                },
                new Course
                {
                    ID=5,
                    TitleAr="Maternal and Child Health",
                    CategoryID=2,
                    Code="PHC 373",
                    Level="Level 7",
                    Description="هذه المادة تتحدث عن صحة الأم والطفل وتشمل العبء العالمي للأمراض بين الأمهات والأطفال ودور البيئة وتشمل أيضا السياسات والبرامج الصحية التي يجب اتباعها وتطبيقها لصحة الأم والطفل.",
                    ImageURL="https://images.unsplash.com/photo-1530453029958-05ad3266af54?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=737&q=80"
                },
                new Course
                {
                    ID=6,
                    TitleAr="Advanced Epidemiology",
                    CategoryID=3,
                    Code="PHC 332",
                    Level="Level 8",
                    Description="تتحدث هذه المادة عن مجموعة واسعة من المفاهيم والأساليب بما في ذلك المقاييس الوبائية للحوادث والأثر وتحليل البيانات وتغطي فصول الموضوعات الخاصة مراقبة الأمراض وعلم الأوبئة المعدية وعلم الأوبئة الاجتماعي. ",
                    ImageURL="https://images.unsplash.com/photo-1485470733090-0aae1788d5af?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=791&q=80"
                },
                 new Course
                {
                    ID=1,
                    TitleAr="health care Managment",
                    CategoryID=1,
                    InstructorName="Instructor One",
                    InstructorMobile="0500000000",
                    InstructorEmail="instructor1@mail.example",
                    Code="HCM101",
                    Level="Level 6",
                    ShowWhatsapp=true,
                    WhatsappAddress="https://chat.whatsapp.com/INVITE_CODE",
                    Description="الاداره الصحيه هو علم يشمل دور المدير والقائد والفرق بينهما، كيفية تحفيز الموظفين، السلوك التنظيمي، التخطيط الإستراتيجي، العمل الجماعي، والقانون والإحتيال.",
                    ImageURL="https://images.unsplash.com/photo-1530453029958-05ad3266af54?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=737&q=80"
                },
                new Course
                {
                    ID=2,
                    TitleAr="Material and child health",
                    CategoryID=1,
                    InstructorName="Instructor Two",
                    InstructorMobile="0500000000",
                    InstructorEmail="instructor2@mail.example",
                    Code="PHC131",
                    Level="Level 6",
                    Description="علم الأوبئة  هو دراسة توزيع ومحددات الأمراض ، والظروف الصحية ، أو الأحداث بين السكان. ",
                    ImageURL="https://images.unsplash.com/photo-1485470733090-0aae1788d5af?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=791&q=80"
                },
                new Course
                {
                    ID=3,
                    TitleAr="Pathophysiology of Disease",
                    CategoryID=2,
                    Code="PHC 373",
                    Level="Level 5",InstructorName="Instructor Two",
                    InstructorMobile="0500000000",
                    InstructorEmail="instructor2@mail.example",
                    Description="علم الأمراض هو علم يدرس المرض بجميع نواحيه من حيث أسباب المرض ، أعراضه، العوامل المساعدة علي حدوثه، كيفية حدوثه… دراستنا ستعتمد علي معرفة التركيب التشريحي و التركيب الوظيفي لأجزاء الانسان و من ثم دراسة الأمراض الخاصة بكل جزء أو منطقة" +
                    " علم الأمراض هو علم يدرس المرض بجميع نواحيه من حيث أسباب المرض ، أعراضه، العوامل المساعدة علي حدوثه، كيفية حدوثه… دراستنا ستعتمد علي معرفة التركيب التشريحي و التركيب الوظيفي لأجزاء الانسان و من ثم دراسة الأمراض الخاصة بكل جزء أو منطقة " +
                    " ",
                    ImageURL="https://images.unsplash.com/photo-1530453029958-05ad3266af54?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=737&q=80"
                },
                new Course
                {
                    ID=4,
                    TitleAr="Hospital Epidemiology and Infection Control",
                    CategoryID=2,
                    Code="PHC 231",
                    InstructorName="Instructor Two",
                    InstructorMobile="0500000000",
                    InstructorEmail="instructor2@mail.example",
                    Level="Level 5",
                    Description="هو امتداد لعلم الأوبئة، يختص بدراسة جميع نواحي علم الأوبئة و لكن علي مستوي المستشفيات و المؤسسات الصحية Hospital epidemiology",
                    ImageURL="https://images.unsplash.com/photo-1485470733090-0aae1788d5af?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=791&q=80"
                },
                new Course
                {
                    ID=5,
                    TitleAr="Maternal and Child Health",
                    CategoryID=2,
                    Code="PHC 373",
                    Level="Level 7",
                    Description="هذه المادة تتحدث عن صحة الأم والطفل وتشمل العبء العالمي للأمراض بين الأمهات والأطفال ودور البيئة وتشمل أيضا السياسات والبرامج الصحية التي يجب اتباعها وتطبيقها لصحة الأم والطفل.",
                    ImageURL="https://images.unsplash.com/photo-1530453029958-05ad3266af54?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=737&q=80"
                },
                new Course
                {
                    ID=6,
                    TitleAr="Advanced Epidemiology",
                    CategoryID=3,
                    Code="PHC 332",
                    Level="Level 8",
                    Description="تتحدث هذه المادة عن مجموعة واسعة من المفاهيم والأساليب بما في ذلك المقاييس الوبائية للحوادث والأثر وتحليل البيانات وتغطي فصول الموضوعات الخاصة مراقبة الأمراض وعلم الأوبئة المعدية وعلم الأوبئة الاجتماعي. ",
                    ImageURL="https://images.unsplash.com/photo-1485470733090-0aae1788d5af?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=791&q=80"
                },
                 new Course
                {
                    ID=1,
                    TitleAr="health care Managment",
                    CategoryID=1,
                    InstructorName="Instructor One",
                    InstructorMobile="0500000000",
                    InstructorEmail="instructor1@mail.example",
                    Code="HCM101",
                    Level="Level 6",
                    ShowWhatsapp=true,
                    WhatsappAddress="https://chat.whatsapp.com/INVITE_CODE",
                    Description="الاداره الصحيه هو علم يشمل دور المدير والقائد والفرق بينهما، كيفية تحفيز الموظفين، السلوك التنظيمي، التخطيط الإستراتيجي، العمل الجماعي، والقانون والإحتيال.",
                    ImageURL="https://images.unsplash.com/photo-1530453029958-05ad3266af54?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=737&q=80"
                },
                new Course
                {
                    ID=2,
                    TitleAr="Material and child health",
                    CategoryID=1,
                    InstructorName="Instructor Two",
                    InstructorMobile="0500000000",
                    InstructorEmail="instructor2@mail.example",
                    Code="PHC131",
                    Level="Level 6",
                    Description="علم الأوبئة  هو دراسة توزيع ومحددات الأمراض ، والظروف الصحية ، أو الأحداث بين السكان. ",
                    ImageURL="https://images.unsplash.com/photo-1485470733090-0aae1788d5af?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=791&q=80"
                },
                new Course
                {
                    ID=3,
                    TitleAr="Pathophysiology of Disease",
                    CategoryID=2,
                    Code="PHC 373",
                    Level="Level 5",
                    InstructorName="Instructor Two",
                    InstructorMobile="0500000000",
                    InstructorEmail="instructor2@mail.example",
                    Description="علم الأمراض هو علم يدرس المرض بجميع نواحيه من حيث أسباب المرض ، أعراضه، العوامل المساعدة علي حدوثه، كيفية حدوثه… دراستنا ستعتمد علي معرفة التركيب التشريحي و التركيب الوظيفي لأجزاء الانسان و من ثم دراسة الأمراض الخاصة بكل جزء أو منطقة" +
                    " علم الأمراض هو علم يدرس المرض بجميع نواحيه من حيث أسباب المرض ، أعراضه، العوامل المساعدة علي حدوثه، كيفية حدوثه… دراستنا ستعتمد علي معرفة التركيب التشريحي و التركيب الوظيفي لأجزاء الانسان و من ثم دراسة الأمراض الخاصة بكل جزء أو منطقة " +
                    " ",
                    ImageURL="https://images.unsplash.com/photo-1530453029958-05ad3266af54?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=737&q=80"
                },
                new Course
                {
                    ID=4,
                    TitleAr="Hospital Epidemiology and Infection Control",
                    CategoryID=2,
                    Code="PHC 231",
                    InstructorName="Instructor Two",
                    InstructorMobile="0500000000",
                    InstructorEmail="instructor2@mail.example",
                    Level="Level 5",
                    Description="هو امتداد لعلم الأوبئة، يختص بدراسة جميع نواحي علم الأوبئة و لكن علي مستوي المستشفيات و المؤسسات الصحية Hospital epidemiology",
                    ImageURL="https://images.unsplash.com/photo-1485470733090-0aae1788d5af?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=791&q=80"
                },
                new Course
                {
                    ID=5,
                    TitleAr="Maternal and Child Health",
                    CategoryID=2,
                    Code="PHC 373",
                    Level="Level 7",
                    Description="هذه المادة تتحدث عن صحة الأم والطفل وتشمل العبء العالمي للأمراض بين الأمهات والأطفال ودور البيئة وتشمل أيضا السياسات والبرامج الصحية التي يجب اتباعها وتطبيقها لصحة الأم والطفل.",
                    ImageURL="https://images.unsplash.com/photo-1530453029958-05ad3266af54?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=737&q=80"
                },
                new Course
                {
                    ID=6,
                    TitleAr="Advanced Epidemiology",
                    CategoryID=3,
                    Code="PHC 332",
                    Level="Level 8",
                    Description="تتحدث هذه المادة عن مجموعة واسعة من المفاهيم والأساليب بما في ذلك المقاييس الوبائية للحوادث والأثر وتحليل البيانات وتغطي فصول الموضوعات الخاصة مراقبة الأمراض وعلم الأوبئة المعدية وعلم الأوبئة الاجتماعي. ",
                    ImageURL="https://images.unsplash.com/photo-1485470733090-0aae1788d5af?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=791&q=80"
                },
                 new Course
                {
                    ID=1,
                    TitleAr="health care Managment",
                    CategoryID=1,
                    InstructorName="Instructor One",
                    InstructorMobile="0500000000",
                    InstructorEmail="instructor1@mail.example",
                    Code="HCM101",
                    Level="Level 6",
                    ShowWhatsapp=true,
                    WhatsappAddress="https://chat.whatsapp.com/INVITE_CODE",
                    Description="الاداره الصحيه هو علم يشمل دور المدير والقائد والفرق بينهما، كيفية تحفيز الموظفين، السلوك التنظيمي، التخطيط الإستراتيجي، العمل الجماعي، والقانون والإحتيال.",
                    ImageURL="https://images.unsplash.com/photo-1530453029958-05ad3266af54?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=737&q=80"
                },
                new Course
                {
                    ID=2,
                    TitleAr="Material and child health",
                    CategoryID=1,
                    InstructorName="Instructor Two",
                    InstructorMobile="0500000000",
                    InstructorEmail="instructor2@mail.example",
                    Code="PHC131",
                    Level="Level 6",
                    Description="علم الأوبئة  هو دراسة توزيع ومحددات الأمراض ، والظروف الصحية ، أو الأحداث بين السكان. ",
                    ImageURL="https://images.unsplash.com/photo-1485470733090-0aae1788d5af?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=791&q=80"
                },
                new Course
                {
                    ID=3,
                    TitleAr="Pathophysiology of Disease",
                    CategoryID=2,
                    Code="PHC 373",
                    Level="Level 5",
                    InstructorName="Instructor Two",
                    InstructorMobile="0500000000",
                    InstructorEmail="instructor2@mail.example",
                    Description="علم الأمراض هو علم يدرس المرض بجميع نواحيه من حيث أسباب المرض ، أعراضه، العوامل المساعدة علي حدوثه، كيفية حدوثه… دراستنا ستعتمد علي معرفة التركيب التشريحي و التركيب الوظيفي لأجزاء الانسان و من ثم دراسة الأمراض الخاصة بكل جزء أو منطقة" +
                    " علم الأمراض هو علم يدرس المرض بجميع نواحيه من حيث أسباب المرض ، أعراضه، العوامل المساعدة علي حدوثه، كيفية حدوثه… دراستنا ستعتمد علي معرفة التركيب التشريحي و التركيب الوظيفي لأجزاء الانسان و من ثم دراسة الأمراض الخاصة بكل جزء أو منطقة " +
                    " ",
                    ImageURL="https://images.unsplash.com/photo-1530453029958-05ad3266af54?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=737&q=80"
                },
                new Course
                {
                    ID=4,
                    TitleAr="Hospital Epidemiology and Infection Control",
                    CategoryID=2,
                    Code="PHC 231",
                    InstructorName="Instructor Two",
                    InstructorMobile="0500000000",
                    InstructorEmail="instructor2@mail.example",
                    Level="Level 5",
                    Description="هو امتداد لعلم الأوبئة، يختص بدراسة جميع نواحي علم الأوبئة و لكن علي مستوي المستشفيات و المؤسسات الصحية Hospital epidemiology",
                    ImageURL="https://images.unsplash.com/photo-1485470733090-0aae1788d5af?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=791&q=80"
                },
                new Course
                {
                    ID=5,
                    TitleAr="Maternal and Child Health",
                    CategoryID=2,
                    Code="PHC 373",
                    Level="Level 7",
                    Description="هذه المادة تتحدث عن صحة الأم والطفل وتشمل العبء العالمي للأمراض بين الأمهات والأطفال ودور البيئة وتشمل أيضا السياسات والبرامج الصحية التي يجب اتباعها وتطبيقها لصحة الأم والطفل.",
                    ImageURL="https://images.unsplash.com/photo-1530453029958-05ad3266af54?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=737&q=80"
                },
                new Course
                {
                    ID=6,
                    TitleAr="Advanced Epidemiology",
                    CategoryID=3,
                    Code="PHC 332",
                    Level="Level 8",
                    Description="تتحدث هذه المادة عن مجموعة واسعة من المفاهيم والأساليب بما في ذلك المقاييس الوبائية للحوادث والأثر وتحليل البيانات وتغطي فصول الموضوعات الخاصة مراقبة الأمراض وعلم الأوبئة المعدية وعلم الأوبئة الاجتماعي. ",
                    ImageURL="https://images.unsplash.com/photo-1485470733090-0aae1788d5af?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=791&q=80"
                }
            };

            // FindAll walks the whole list in order and copies each match into a new List<Course>,
            // so the result keeps declaration order. For catid 2 it yields IDs 3, 4, 5, 3, 4, 5,
            // 3, 4, 5, 3, 4, 5. Because the list is rebuilt on each call, a caller may change the
            // result without affecting later calls.
            return _list.FindAll(xx=>xx.CategoryID.Equals(catid));
        }

        /// <summary>
        /// Asks the remote API for the courses of one category, stores them in Courseslstt and
        /// returns that collection. The returned object is the same instance now held by
        /// Courseslstt, not a copy, so it is also what any bound view is displaying.
        /// </summary>
        public async Task<IEnumerable<Course>> GetAllCourses(int catid)
        {
            string url = "https://api.learning.example/api/Course/GetCourse";
            // The category number is appended as the only query parameter, catid. For example,
            // catid 3 makes the request end in ?catid=3.
            url = $"{url}?catid={catid}";
            // GetAsync is awaited with List<Course> as the type to read the response into. The
            // result is then converted with ToObservableCollection before it is assigned, so the
            // setter raises one change notification for the whole replacement. If the request or
            // the conversion throws, the exception reaches the caller before the assignment, and
            // Courseslstt keeps its previous value.
            Courseslstt = (await _genericRepository.GetAsync<List<Course>>(url, "")).ToObservableCollection();
            return Courseslstt;
        }



        /// <summary>
        /// Fetches the videos of one course, optionally narrowed by a desc value, stores them in
        /// Vediolstt and returns that same collection. It is the only remote method here that
        /// forwards a caller-supplied auth string to the repository. desc defaults to null, which
        /// behaves exactly like an empty string.
        /// </summary>
        public async Task<IEnumerable<Video>> GetVedios(int courseid, string auth, string desc = null)
        {
            string url;
            // Null and empty desc both take this branch, so the request carries only courseid. Any
            // non-empty text, even a single space, takes the other branch and is sent as a desc
            // parameter.
            if (string.IsNullOrEmpty(desc))
            {
                url = "https://api.learning.example/api/Course/GetCourseVideos";
                url = $"{url}?courseid={courseid}";

            }
            else
            {
                // Both branches use the same endpoint and differ only in the query. desc is placed
                // into the URL as given; for example, courseid 7 and desc Final produce
                // ?courseid=7&desc=Final.
                url = "https://api.learning.example/api/Course/GetCourseVideos";
                url = $"{url}?courseid={courseid}&desc={desc}";
            }
            // auth is passed straight to the repository call. The result is converted and stored
            // the same way as the course lists, so an exception from the request leaves the
            // previous Vediolstt in place.
            Vediolstt = (await _genericRepository.GetAsync<List<Video>>(url, auth)).ToObservableCollection();
            return Vediolstt;
        }


        /// <summary>
        /// Returns the courses linked to one student, fetched from the remote API. It writes the
        /// same Courseslstt property as GetAllCourses, so calling it replaces any category listing
        /// a bound view is currently showing.
        /// </summary>
        public async Task<IEnumerable<Course>> GetCoursesByStudent(int studentid)
        {
            string url = "https://api.learning.example/api/Course/GetStudentCourses";
            // studentid becomes the only query parameter; for example, studentid 42 gives
            // ?studentid=42.
            url = $"{url}?studentid={studentid}";
            // Conversion and assignment mirror GetAllCourses. The returned collection is the
            // instance now held by Courseslstt, and an exception leaves the earlier collection in
            // place.
            Courseslstt = (await _genericRepository.GetAsync<List<Course>>(url, "")).ToObservableCollection();
            return Courseslstt;
        }

        /// <summary>
        /// Asks the remote API whether one student has one course and returns the answer as a bool.
        /// Nothing is cached or stored on the instance, so each call makes a new request.
        /// </summary>
        public async Task<bool> ChkIsCoursesAssignedToStudent(int studentid, int courseid)
        {
            string url = "https://api.learning.example/api/Course/ChkIsStudentHasCourse";
            // Both identifiers go into the query in this order; for example, studentid 42 and
            // courseid 7 give ?studentid=42&courseid=7.
            url = $"{url}?studentid={studentid}&courseid={courseid}";
            // The response is read directly as a bool. Any exception thrown by GetAsync reaches
            // the caller unchanged.
            return await _genericRepository.GetAsync<bool>(url, "");
        }


        /// <summary>
        /// Fetches a single Video from an endpoint that takes no parameters. The result goes
        /// straight back to the caller and is not stored in Vediolstt, so bound video lists are
        /// unaffected.
        /// </summary>
        public async Task<Video> GetIntroVideo()
        {
            string url = "https://api.learning.example/api/Constants/GetIntroVideo";
            // No query string is added here, so every call sends the same request.
            return await _genericRepository.GetAsync<Video>(url, "");
        }

        /// <summary>
        /// Fetches contact data for one course and reads it as a StudentPhoneModel. It shares that
        /// return type with GetCourseEmail; the two differ only in the endpoint they call.
        /// </summary>
        public async Task<StudentPhoneModel> GetCoursePhone(int courseid)
        {
            string url = "https://api.learning.example/api/Course/GetCoursePhone";
            // The course number is the only query parameter; for example, courseid 7 gives
            // ?courseid=7.
            url = $"{url}?courseid={courseid}";
            // Nothing is stored on the instance; the caller receives the model directly, and any
            // exception from the request reaches the caller.
            return await _genericRepository.GetAsync<StudentPhoneModel>(url, "");
        }

        /// <summary>
        /// Follows the same request pattern as GetCoursePhone, with the course number as the only
        /// query parameter, and returns the same model type.
        /// </summary>
        public async Task<StudentPhoneModel> GetCourseEmail(int courseid)
        {
            string url = "https://api.learning.example/api/Course/GetCourseEmail";
            url = $"{url}?courseid={courseid}";
            // The result is read as a StudentPhoneModel and returned without being stored on the
            // instance.
            return await _genericRepository.GetAsync<StudentPhoneModel>(url, "");
        }


        /// <summary>
        /// Returns sample videos from a fixed in-memory list, selecting those whose Description
        /// equals typ; no request is made and Vediolstt is not changed. The comparison is exact and
        /// case-sensitive string equality. Midterm returns four videos (IDs 1 to 4), Final returns
        /// three (IDs 5 to 7) and Wagib returns three; midterm, any unknown value or null returns
        /// an empty list.
        /// </summary>
        public List<Video> GetAllVedios(int courseID,int studentid,string typ)
        {
            // A new list is built on each call, so the caller can change the result without
            // affecting later calls. IDs restart at 1 for the last three entries, so within this
            // list an ID alone does not identify a video.
            List<Video> listvideo = new List<Video>
            {
                new Video
                {
                    // Only entries 1, 3 and 4 set URL, and only entry 4 sets IsYoutube; the rest
                    // leave those properties at the Video model's defaults. Entry 2 carries a
                    // different Type from its neighbours, but selection looks only at Description,
                    // so entry 2 is still returned for Midterm.
                    ID=1,
                    TitleAr="ا,لمحاضرة الأولى",
                    URL="https://archive.org/download/BigBuckBunny_328/BigBuckBunny_512kb.mp4",
                    Type="محاضرات",
                    Description="Midterm",
                    CourseID=1,IsFree =true
                },
                new Video
                {
                    ID=2,
                    TitleAr="المحاضرة الثانية",
                    Type="Midterm",
                    Description="Midterm",
                    CourseID=1,IsFree =true
                },
                 new Video
                {
                    ID=3,
                    TitleAr="المحاضرة الثالثة",
                     URL="https://archive.org/download/BigBuckBunny_328/BigBuckBunny_512kb.mp4",
                    Type="محاضرات",
                    Description="Midterm",
                    CourseID=1,IsFree =true
                },
                new Video
                {
                    ID=4,
                    TitleAr="المحاضرة الرابعة",
                    URL="https://www.youtube.com/watch?v=xlVhw3mrhf4",
                    IsYoutube=true,
                    Type="محاضرات",
                    Description="Midterm",
                    CourseID=1,IsFree =true
                },
                 new Video
                {
                    ID=5,
                    TitleAr="المحاضرة الخامسة",
                    Type="محاضرات",
                    Description="Final",
                    CourseID=1,IsFree =true
                },
                  new Video
                {
                    ID=6,
                    TitleAr="المحاضرة السادسة",
                    Type="محاضرات",
                    Description="Final",
                    CourseID=1,IsFree =true
                },
                   new Video
                {
                    ID=7,
                    TitleAr="المحاضرة السابعة",
                    Type="محاضرات",
                    Description="Final",
                    CourseID=1,IsFree =true
                },
                     new Video
                {
                    ID=1,
                    TitleAr="حل الاختبار الأولى",
                    Type="اختبارات",
                    Description="Wagib",
                    CourseID=1,IsFree =true
                },
                      new Video
                {
                    ID=2,
                    TitleAr="حل الاختبار الثانية",
                    Type="اختبارات",
                    Description="Wagib",
                    CourseID=1,IsFree =true
                },
                      new Video
                {
                    ID=3,
                    TitleAr="حل الاختبار الثالثة",
                    Type="اختبارات",
                    Description="Wagib",
                    CourseID=1,IsFree =true
                }

            };

            // FindAll keeps list order, so typ Wagib yields the three exam entries with IDs 1, 2
            // and 3, in that order. Every entry sets Description, so calling Equals on it never
            // meets a null Description.
            return listvideo.FindAll(xx=>xx.Description.Equals(typ));
        }
    }
}
