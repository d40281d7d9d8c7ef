/*
 * Loads notifications for the current student from the backend and publishes them through
 * Notisficationlstt, which raises a change notification when it is replaced. The student id comes
 * from the shared Application.Current.Properties dictionary. Whatever stores "StudentID" there
 * must run before this request for the results to be personal. A separate method returns four
 * fixed sample notifications and makes no network call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using BrilaLin.Repository;
using BrilaLin.Model;
using BrilaLin.Extensions;
using Xamarin.Forms;

namespace BrilaLin.Base
{
    public class NotificationsBll : BaseBll
    {
        GenericRepository _genericRepository = new GenericRepository();


        ObservableCollection<Notification> _nots;
        /// <summary>
        /// The name string passed to OnPropertyChanged must match the property name exactly, or
        /// bindings won't update.
        /// </summary>
        public ObservableCollection<Notification> Notisficationlstt
        {
            get { return _nots; }
            set { _nots = value; OnPropertyChanged("Notisficationlstt"); }
        }
        public async Task<IEnumerable<Notification>> GetAllNotificationsAsync()
        {
            // Fallback id for when no student is stored, so the request still goes out as uid=-1.
            string _uid = "-1";
            // Checks both that the key exists and that its value is non-null, because indexing a
            // missing key throws and so does calling ToString on null. For example, a stored 42
            // gives ...Get?uid=42.
            if (Application.Current.Properties.ContainsKey("StudentID") && Application.Current.Properties["StudentID"]!= null)
            {
                 _uid = Application.Current.Properties["StudentID"].ToString();
            }
            string _url = "http://backend.example/api/Notifications/Get?uid=" + _uid;
            var response = await _genericRepository.GetAsync<List<Notification>>(_url, "");
            // A null response returns null and keeps the previous list in Notisficationlstt.
            if (response != null)
            {
                Notisficationlstt = response.ToObservableCollection();
                return Notisficationlstt;
            }
            return null;

        }

        public IEnumerable<Notification> GetAllStaticNotifications()
        {
            // A new collection is made on each call, so repeated calls give exactly four items.
            // The local variable is named after its type and is reassigned before each Add.
            Notisficationlstt = new ObservableCollection<Notification>();
            Notification Notification = new Notification();
            Notification.Details = "memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111";
            Notification.Datestring = "01-02-2018 08:45";
            Notification.URL = "https://drive.google.com/file/d/18YUvS8af2YJ3DvlLoQLWLHrW9Cp4qvXu/view?usp=drivesdk";
            Notisficationlstt.Add(Notification);
            Notification = new Notification();
            Notification.Details = "memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111";
            Notification.Datestring = "01-02-2018 08:45";
            Notification.URL = "https://drive.google.com/file/d/18YUvS8af2YJ3DvlLoQLWLHrW9Cp4qvXu/view?usp=drivesdk";
            Notisficationlstt.Add(Notification);
            Notification = new Notification();
            Notification.Details = "memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111";
            Notification.Datestring = "01-02-2018 08:45";
            Notification.URL = "https://drive.google.com/file/d/18YUvS8af2YJ3DvlLoQLWLHrW9Cp4qvXu/view?usp=drivesdk";
            Notisficationlstt.Add(Notification);
            Notification = new Notification();
            Notification.Details = "memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111";
            Notification.Datestring = "01-02-2018 08:45";
            Notification.URL = "https://drive.google.com/file/d/18YUvS8af2YJ3DvlLoQLWLHrW9Cp4qvXu/view?usp=drivesdk";
            Notisficationlstt.Add(Notification);
            return Notisficationlstt;
        }
    }
}
