namespace BrilaLin.Model
{
    public class Student
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// "name;token": the token after the ';' authorises the video requests.
        /// </summary>
        public string Mask { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool Active { get; set; }
    }
}
