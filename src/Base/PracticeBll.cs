using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using BrilaLin.Repository;
using BrilaLin.Model;
using BrilaLin.Extensions;

namespace BrilaLin.Base
{
    /// <summary>
    /// Fetches practice assignments for a course and deletes a student's saved answer through
    /// backend calls. Fetched assignments are published through Lectlstt, which raises a change
    /// notification.
    /// </summary>
    public class PracticeBll : BaseBll
    {
        GenericRepository _genericRepository = new GenericRepository();

        ObservableCollection<Assignment> _lecs;

        public ObservableCollection<Assignment> Lectlstt
        {
            get { return _lecs; }
            set { _lecs = value; OnPropertyChanged("Lectlstt"); }
        }

        public async Task<IEnumerable<Assignment>> GetAllPractices(int courseid,bool freeonly)
        {

            // Starts at 1 and becomes 0 only when freeonly is false, so courseid 7 with freeonly
            // false gives ...?cid=7&freeonly=0.
            int iF = 1;
            if (!freeonly) {
                iF = 0;
            }
            string _url = "http://backend.example/api/Practice/get?cid=" + courseid.ToString() +"&freeonly="+iF.ToString();
            var response = await _genericRepository.GetAsync<List<Assignment>>(_url,"");
            if (response!= null)
            { 
            Lectlstt = response.ToObservableCollection();
            return Lectlstt;
            }

            return null;
        }
        public async Task DeleteStudentAnswer(int practiceid, int studentid)
        {
            string _url = "http://backend.example/api/Practice/DeleteStudentAnswer?pid=" + practiceid.ToString()+ "&studentid="+ studentid.ToString();
             // The delete is sent as a GET and its string result is discarded. The task completes
             // once the response arrives.
             await _genericRepository.GetAsync<string>(_url, "");
        }
    }
}
