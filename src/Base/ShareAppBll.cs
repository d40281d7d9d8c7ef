/*
 * Reads the app's share message and a constant text for each course from the backend. The share
 * message is also kept in SH, whose setter notifies bindings.
 */
using System;
using System.Threading.Tasks;
using BrilaLin.Repository;
using BrilaLin.Model;
using BrilaLin.Extensions;

namespace BrilaLin.Base
{
    class ShareAppBll : BaseBll
    {
        GenericRepository _genericRepository = new GenericRepository();




        ShareApp _sh;
        public ShareApp SH
        {
            get { return _sh; }
            set { _sh = value; OnPropertyChanged("SH"); }
        }

        public async Task<ShareApp> GetAllShareAsync()
        {
            string _url = "http://backend.example/api/GetShareMessage/";
            var response = await _genericRepository.GetAsync<ShareApp>(_url,"");
            SH = response;

            return response;
        }
        public async Task<string> GetConstants(int cid)
        {
            string _url = "http://backend.example/api/Constants/get?cid="+cid.ToString();
            var response = await _genericRepository.GetAsync<string>(_url, "");
            
            // ToString on the returned string gives back the same text, so this works only when
            // the response is non-null.
            return response.ToString();
        }
    }
}
