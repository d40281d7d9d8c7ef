/*
 * Loads a course's documents from the backend over HTTP and publishes them through Docslstt, whose
 * setter raises a change notification so bound views refresh. The two fetch methods hit the same
 * endpoint but encode the free flag differently. A third method fills the list with four fixed
 * sample entries and makes no network call. Each call replaces the whole collection instead of
 * adding to it.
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
   public class DocumentsBll : BaseBll
    {
        GenericRepository _genericRepository = new GenericRepository();


        ObservableCollection<Document> _docs;
        public ObservableCollection<Document> Docslstt
        {
            get { return _docs; }
            // Notification fires only when a new collection is assigned. Items added later with
            // Add rely on ObservableCollection's own change events.
            set { _docs = value; OnPropertyChanged("Docslstt"); }
        }
        public async Task<IEnumerable<Document>> GetAllDocsAsync(int courseid, bool isfree)
        {
            // bool.ToString() yields "True" or "False", so courseid 12 with isfree true gives
            // ...?courseid=12&isfree=True. The response is converted without a null check.
            string _url = "http://backend.example/api/Documents/get?courseid="+ courseid.ToString()+"&isfree="+ isfree.ToString();
            var response = await _genericRepository.GetAsync<List<Document>>(_url, "");
            Docslstt = response.ToObservableCollection();

            return Docslstt;
        }

        public  IEnumerable<Document> GetAllStaticDocuments()
        {
            // Starts a new collection so that repeated calls don't pile up samples. The same
            // Document variable is reassigned before each Add.
            Docslstt = new ObservableCollection<Document>();
            Document doc = new Document();
            doc.Title = "memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111";
            doc.UploadDateStr = "01-02-2018 08:45";
            doc.LinkURL = "https://drive.google.com/file/d/18YUvS8af2YJ3DvlLoQLWLHrW9Cp4qvXu/view?usp=drivesdk";
            Docslstt.Add(doc);
            doc = new Document();
            doc.Title = "memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111";
            doc.UploadDateStr = "01-02-2018 08:45";
            doc.LinkURL = "https://drive.google.com/file/d/18YUvS8af2YJ3DvlLoQLWLHrW9Cp4qvXu/view?usp=drivesdk";
            Docslstt.Add(doc);
            doc = new Document();
            doc.Title = "memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111";
            doc.UploadDateStr = "01-02-2018 08:45";
            doc.LinkURL = "https://www.docs-host.example/Weekly2018-2019/Grade%201%20Week%207.pdf";
            Docslstt.Add(doc);
            doc = new Document();
            doc.Title = "memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111memo11111111";
            doc.UploadDateStr = "01-02-2018 08:45";
            doc.LinkURL = "https://www.docs-host.example/Weekly2018-2019/Grade%201%20Week%207.pdf";
            Docslstt.Add(doc);
            return Docslstt;
        }

        public async Task<IEnumerable<Document>> GetAllDocumetnsAsync(int courseid, bool isfree)
        {
            int iF = 0;
            if (isfree)
            {
                iF = 1;
            }
            // Here the flag is sent as a digit: courseid 12 with isfree true gives
            // ...?courseid=12&isfree=1.
            string _url = "http://backend.example/api/Documents/get?courseid=" + courseid.ToString() + "&isfree=" + iF;
            var response = await _genericRepository.GetAsync<List<Document>>(_url, "");
            // On a null response, Docslstt keeps its previous contents and the caller gets null,
            // not an empty list.
            if (response != null)
            {
                Docslstt = response.ToObservableCollection(); 
                return Docslstt;
            }
            return null;
        }

    }
}
