/*
 * Fetches the list of online lectures from the backend, filtered only by whether they are free.
 * The result is published through Lectlstt, so bound views get a property-change notification. A
 * second method builds three fixed sample lectures locally instead. Both methods replace the whole
 * collection on success.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using BrilaLin.Repository;
using BrilaLin.Model;
using BrilaLin.Extensions;

namespace BrilaLin.Base
{
    public class LecturesBll : BaseBll
    {
        GenericRepository _genericRepository = new GenericRepository();

        ObservableCollection<OnlineLecture> _lecs;
        /// <summary>
        /// The setter replaces the collection and raises OnPropertyChanged with the property's own
        /// name, which must match for bindings to update.
        /// </summary>
        public ObservableCollection<OnlineLecture> Lectlstt
        {
            get { return _lecs; }
            set { _lecs = value; OnPropertyChanged("Lectlstt"); }
        }


        public async Task<IEnumerable<OnlineLecture>> GetAllLecturesAsync(bool isfree )
        {
            // The free flag is sent as 1 or 0, so isfree false gives ...Get?isfree=0. No course id
            // is passed, unlike the document and practice requests.
            int iF = 0;
            if (isfree)
            {
                iF = 1;
            }
            string _url = "http://backend.example/api/Lectures/Get?isfree=" + iF;
            var response = await _genericRepository.GetAsync<List<OnlineLecture>>(_url, "");
            // A null response leaves Lectlstt untouched and returns null to the caller.
            if (response != null)
            {
                Lectlstt = response.ToObservableCollection(); 
                return Lectlstt;
            }
            return null;

        }
        public IEnumerable<OnlineLecture> GetAllStaticLecturesDocuments()
        {
            Lectlstt = new ObservableCollection<OnlineLecture>();
            // The date and time fields are plain preformatted strings, so no parsing or culture
            // formatting happens here. Only the first sample has an Arabic title and details.
            OnlineLecture doc = new OnlineLecture();
            doc.Title = "محاضرة مجانية";
            doc.Datestring = "01-02-2018 08:45";
            doc.LTimestring = "09:30 pm";
            doc.LDatestring = "22 Feb";
            doc.Details = "اضغط هنا للدخول علي المحاضره المجانية";
            doc.URL = "https://drive.google.com/file/d/18YUvS8af2YJ3DvlLoQLWLHrW9Cp4qvXu/view?usp=drivesdk";
            Lectlstt.Add(doc);
            doc = new OnlineLecture();
            doc.Title = "memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111";
            doc.Datestring = "01-02-2018 08:45";
            doc.LTimestring = "10:30 pm";
            doc.LDatestring = "12 Feb";
            doc.Details = "detttttttttttttttttttttttttttttttttt";
            doc.URL = "https://drive.google.com/file/d/18YUvS8af2YJ3DvlLoQLWLHrW9Cp4qvXu/view?usp=drivesdk";
            Lectlstt.Add(doc);
            doc = new OnlineLecture();
            doc.Title = "memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111";
            doc.Datestring = "01-02-2018 08:45";
            doc.LTimestring = "09:30 pm";
            doc.LDatestring = "22 Feb";
            doc.Details = "detttttttttttttttttttttttttttttttttt";
            doc.URL = "https://drive.google.com/file/d/18YUvS8af2YJ3DvlLoQLWLHrW9Cp4qvXu/view?usp=drivesdk";
            Lectlstt.Add(doc);
            return Lectlstt;
        }
    }
}
