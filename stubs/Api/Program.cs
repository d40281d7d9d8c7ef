// Stand-in for the app's web API server, written from the app's calls (the Bll classes' URLs and models).
// It is NOT the real server: a small ASP.NET Core minimal API working on its own data (data.json), in memory.
using BrilaLin.Api;

int port = 5080;
int pi = Array.IndexOf(args, "--port");
if (pi >= 0 && pi + 1 < args.Length) port = int.Parse(args[pi + 1]);
var app = await ApiServer.StartAsync(port);
Console.WriteLine("API stand-in listening on " + ApiServer.BaseUrl(app));
await app.WaitForShutdownAsync();

namespace BrilaLin.Api
{
    using System.Text;
    using System.Text.Encodings.Web;
    using System.Text.Json;
    using System.Text.Json.Serialization;
    using Microsoft.AspNetCore.Hosting.Server;
    using Microsoft.AspNetCore.Hosting.Server.Features;

    // ---- models as the app sees them (answers are serialized by these declared types) ----
    public class Course { public int ID { get; set; } public string Title { get; set; } public string TitleAr { get; set; } public int CategoryID { get; set; } public string Code { get; set; } public string Level { get; set; } public string Description { get; set; } public string ImageURL { get; set; } public string InstructorName { get; set; } public string InstructorMobile { get; set; } public string InstructorEmail { get; set; } public bool ShowWhatsapp { get; set; } public string WhatsappAddress { get; set; } public int NoofVedios { get; set; } }
    public class CourseCategory { public int ID { get; set; } public string TitleAr { get; set; } public string ImageURL { get; set; } public int Noofcourses { get; set; } }
    public class Video { public int ID { get; set; } public int No { get; set; } public string TitleAr { get; set; } public string URL { get; set; } public string URL2 { get; set; } public string Type { get; set; } public string Description { get; set; } public int CourseID { get; set; } public bool IsFree { get; set; } public bool IsYoutube { get; set; } public string Duration { get; set; } }
    public class Document { public string Title { get; set; } public string UploadDateStr { get; set; } public string LinkURL { get; set; } }
    public class OnlineLecture { public string Title { get; set; } public string Details { get; set; } public string URL { get; set; } public string Datestring { get; set; } public string LDatestring { get; set; } public string LTimestring { get; set; } }
    public class Notification { public string Details { get; set; } public string Datestring { get; set; } public string URL { get; set; } }
    public class News { public int Id { get; set; } public string TitleAr { get; set; } public string Description { get; set; } public string Code { get; set; } public string ImageURL { get; set; } }
    public class Assignment { public int ID { get; set; } public string Subject { get; set; } public string Title { get; set; } public string ShortDescription { get; set; } public int NoofQuestions { get; set; } }
    public class Student { public int ID { get; set; } public string Name { get; set; } public string Email { get; set; } public string Mask { get; set; } public string UserName { get; set; } public string Password { get; set; } public bool Active { get; set; } }
    public class DeviceData { public string DeviceMEMI { get; set; } public string Model { get; set; } public string Os { get; set; } public string Typ { get; set; } public bool Valid { get; set; } public string ValidationError { get; set; } public bool IsBlackList { get; set; } }
    public class AppError { public int StudentID { get; set; } public string PageName { get; set; } public string Exception { get; set; } }
    public class StudentPhoneModel { public string StudentPhone { get; set; } }
    /// <summary>
    /// Unlike the app's own ShareApp, which declares no properties, this one carries Message, so
    /// the app's model keeps none of it when reading this answer.
    /// </summary>
    public class ShareApp { public string Message { get; set; } }

    // ---- server-side rows: the models plus the data's own fields (never sent) ----
    public class StudentRow : Student { public List<int> Courses { get; set; } = new(); public string Device { get; set; } }
    public class CourseRow : Course { public string GroupPhone { get; set; } public string FallbackPhone { get; set; } }
    public class DocumentRow : Document { public int CourseID { get; set; } public bool IsFree { get; set; } }
    public class LectureRow : OnlineLecture { public bool IsFree { get; set; } }
    public class PracticeRow : Assignment { public int CourseID { get; set; } public bool IsFree { get; set; } }
    public class NotificationRow : Notification { public int? StudentID { get; set; } public DateTime Date { get; set; } }
    public class AnswerRow { public int StudentID { get; set; } public int PracticeID { get; set; } public int QuestionNo { get; set; } public string Answer { get; set; } }
    public class Blacklist { public List<string> Devices { get; set; } = new(); public List<string> Models { get; set; } = new(); }
    public class DeviceLog { public int StudentID { get; set; } public string Action { get; set; } public DeviceData Device { get; set; } public DateTime Time { get; set; } }

    public class ApiData
    {
        public List<StudentRow> Students { get; set; } = new();
        public List<CourseCategory> Categories { get; set; } = new();
        public List<CourseRow> Courses { get; set; } = new();
        public List<Video> Videos { get; set; } = new();
        public Video IntroVideo { get; set; }
        public List<DocumentRow> Documents { get; set; } = new();
        public List<LectureRow> OnlineLectures { get; set; } = new();
        public List<PracticeRow> Practices { get; set; } = new();
        public List<AnswerRow> Answers { get; set; } = new();
        public List<NotificationRow> Notifications { get; set; } = new();
        public List<News> News { get; set; } = new();
        public News About { get; set; }
        public News AboutApp { get; set; }
        public News Privacy { get; set; }
        public Blacklist Blacklist { get; set; } = new();
        public Dictionary<string, string> Constants { get; set; } = new();
        public string ShareMessage { get; set; }
        // in-memory records made while running
        public List<DeviceLog> DeviceLogs { get; set; } = new();
        public List<AppError> ErrorLog { get; set; } = new();
        public Dictionary<int, string> PushTokens { get; set; } = new();
    }

    public static class ApiServer
    {
        static readonly JsonSerializerOptions Json = new()
        {
            PropertyNamingPolicy = null,
            PropertyNameCaseInsensitive = true,
            NumberHandling = JsonNumberHandling.AllowReadingFromString,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
        };

        public static string BaseUrl(WebApplication app)
        {
            var addrs = app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>()?.Addresses;
            return (addrs != null && addrs.Count > 0 ? addrs.First() : app.Urls.First()).TrimEnd('/');
        }

        public static async Task<WebApplication> StartAsync(int port = 0)
        {
            var data = JsonSerializer.Deserialize<ApiData>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")), Json);
            foreach (var c in data.Courses) c.NoofVedios = data.Videos.Count(v => v.CourseID == c.ID);
            var gate = new object();
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.UseUrls("http://127.0.0.1:" + port);
            builder.Services.AddSingleton(data);
            var app = builder.Build();
            Map(app, data, gate);
            await app.StartAsync();
            return app;
        }

        // ---- helpers ----
        static IResult J<T>(T value) => Results.Content(value == null ? "null" : JsonSerializer.Serialize(value, Json), "application/json", Encoding.UTF8);
        static IResult JList<T>(IEnumerable<T> items) { var l = items.ToList(); return l.Count == 0 ? J<List<T>>(null) : J(l); }
        static async Task<T> Body<T>(HttpRequest r) where T : class
        {
            try { return await JsonSerializer.DeserializeAsync<T>(r.Body, Json); } catch (JsonException) { return null; }
        }
        static bool Flag(string v) => v != null && (v.Trim() == "1" || v.Trim().Equals("true", StringComparison.OrdinalIgnoreCase));
        static string Token(string mask) { int i = (mask ?? "").IndexOf(';'); return i < 0 ? null : mask[(i + 1)..]; }

        static void Map(WebApplication app, ApiData d, object gate)
        {
            // ---- Login ----
            app.MapPost("/api/Login/ChkAccount", async (HttpRequest r) =>
            {
                var s = await Body<Student>(r);
                lock (gate) return J<Student>(s == null ? null : d.Students.FirstOrDefault(x => x.UserName == s.UserName && x.Password == s.Password));
            });
            app.MapPost("/api/Login/CheckEmulator", async (HttpRequest r) =>
            {
                var dev = await Body<DeviceData>(r) ?? new DeviceData();
                bool emu = (dev.Model ?? "").Contains("emulator", StringComparison.OrdinalIgnoreCase);
                dev.Valid = !emu;
                if (emu) dev.ValidationError = "Not Valid on Emulator";
                return J(dev);
            });
            app.MapPost("/api/Login/ValidateDevice", async (HttpRequest r, int id) =>
            {
                var dev = await Body<DeviceData>(r) ?? new DeviceData();
                lock (gate)
                {
                    var s = d.Students.FirstOrDefault(x => x.ID == id);
                    dev.Valid = true;
                    if (id != 0 && s != null)
                    {
                        if (string.IsNullOrEmpty(s.Device)) s.Device = dev.DeviceMEMI;
                        else if (s.Device != dev.DeviceMEMI) { dev.Valid = false; dev.ValidationError = "تم تفعيل حسابك على جهاز اخر "; }
                    }
                }
                return J(dev);
            });
            app.MapPost("/api/Login/IsBlackListDevice", async (HttpRequest r) =>
            {
                var dev = await Body<DeviceData>(r) ?? new DeviceData();
                dev.IsBlackList = d.Blacklist.Devices.Contains(dev.DeviceMEMI) || d.Blacklist.Models.Contains(dev.Model);
                return J(dev);
            });
            app.MapPost("/api/Login/AddLog", async (HttpRequest r, int id, string tmp) =>
            {
                var dev = await Body<DeviceData>(r);
                lock (gate) d.DeviceLogs.Add(new DeviceLog { StudentID = id, Action = tmp, Device = dev, Time = DateTime.Now });
                return J(dev);
            });
            app.MapPut("/api/Login/Put", async (HttpRequest r, int id) =>
            {
                var pwd = await Body<string>(r);
                lock (gate)
                {
                    var s = d.Students.FirstOrDefault(x => x.ID == id);
                    if (s == null || pwd == null) return Results.NotFound();
                    s.Password = pwd;
                }
                return J(pwd);
            });

            // ---- Courses ----
            Course C(CourseRow c) => c; // declared type for answers
            app.MapGet("/api/Course/GetCourse", (int catid) => JList(d.Courses.Where(c => c.CategoryID == catid).Select(C)));
            app.MapGet("/api/Course/GetStudentCourses", (int studentid) =>
            {
                lock (gate)
                {
                    var s = d.Students.FirstOrDefault(x => x.ID == studentid);
                    return JList(s == null ? Enumerable.Empty<Course>() : d.Courses.Where(c => s.Courses.Contains(c.ID)).Select(C));
                }
            });
            app.MapGet("/api/Course/ChkIsStudentHasCourse", (int studentid, int courseid) =>
            {
                lock (gate) return J(d.Students.Any(x => x.ID == studentid && x.Courses.Contains(courseid)));
            });
            app.MapGet("/api/Course/GetCourseVideos", (HttpRequest r, int courseid, string desc) =>
            {
                string auth = r.Headers.Authorization.ToString();
                if (string.IsNullOrEmpty(auth) || !d.Students.Any(s => Token(s.Mask) == auth)) return Results.StatusCode(401);
                return J(d.Videos.Where(v => v.CourseID == courseid && (string.IsNullOrEmpty(desc) || v.Description == desc)).OrderBy(v => v.No).ToList());
            });
            app.MapGet("/api/Course/GetCoursePhone", (int courseid) =>
            {
                var p = d.Courses.FirstOrDefault(c => c.ID == courseid)?.GroupPhone;
                return J(new StudentPhoneModel { StudentPhone = string.IsNullOrEmpty(p) ? "-" : p });
            });
            app.MapGet("/api/Course/GetCourseEmail", (int courseid) =>
                J(new StudentPhoneModel { StudentPhone = d.Courses.FirstOrDefault(c => c.ID == courseid)?.FallbackPhone ?? "" }));
            app.MapGet("/api/Category/GetCategories", () => J(d.Categories.Select(c => new CourseCategory
            { ID = c.ID, TitleAr = c.TitleAr, ImageURL = c.ImageURL, Noofcourses = d.Courses.Count(x => x.CategoryID == c.ID) }).ToList()));

            // ---- Constants, share, news ----
            app.MapGet("/api/Constants/GetIntroVideo", () => J(d.IntroVideo));
            app.MapGet("/api/Constants/get", (int cid) => J(d.Constants.TryGetValue(cid.ToString(), out var t) ? t : ""));
            app.MapGet("/api/GetShareMessage", () => J(new ShareApp { Message = d.ShareMessage }));
            app.MapGet("/api/GetLatestNewsJson", () => J(d.News));

            // ---- Academy ----
            app.MapGet("/api/Academy/GetAbout", () => J(d.About));
            app.MapGet("/api/Academy/GetAboutApp", () => J(d.AboutApp));
            app.MapGet("/api/Academy/GetPrivacy", () => J(d.Privacy));

            // ---- AppLog ----
            app.MapPost("/api/AppLog/InsertLogData", async (HttpRequest r) =>
            {
                var e = await Body<AppError>(r);
                if (e != null) lock (gate) d.ErrorLog.Add(e);
                return J(e);
            });
            app.MapPost("/api/AppLog/InsertToken", async (HttpRequest r) =>
            {
                var e = await Body<AppError>(r);
                if (e != null) lock (gate) d.PushTokens[e.StudentID] = e.Exception;
                return J(e);
            });

            // ---- lists with a free flag ----
            app.MapGet("/api/Documents/get", (int courseid, string isfree) =>
                JList<Document>(d.Documents.Where(x => x.CourseID == courseid && (!Flag(isfree) || x.IsFree))));
            app.MapGet("/api/Lectures/Get", (string isfree) =>
                JList<OnlineLecture>(d.OnlineLectures.Where(x => !Flag(isfree) || x.IsFree)));
            app.MapGet("/api/Practice/get", (int cid, string freeonly) =>
                JList<Assignment>(d.Practices.Where(x => (cid == 0 || x.CourseID == cid) && (!Flag(freeonly) || x.IsFree))));
            app.MapGet("/api/Notifications/Get", (int uid) =>
                JList<Notification>(d.Notifications.Where(n => n.StudentID == null || (uid > 0 && n.StudentID == uid)).OrderByDescending(n => n.Date)));
            app.MapGet("/api/Practice/DeleteStudentAnswer", (int pid, int studentid) =>
            {
                int n;
                lock (gate) n = d.Answers.RemoveAll(a => a.PracticeID == pid && a.StudentID == studentid);
                return J("deleted " + n);
            });
        }
    }
}
