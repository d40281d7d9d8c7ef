/*
 * Fetches the academy's about, about-app and privacy texts from the backend, each read as one News
 * object through the class's own GenericRepository. Every call is a GET with an empty token, so
 * the repository adds no Authorization header.
 */
using System.Threading.Tasks;
using BrilaLin.Repository;
using BrilaLin.Model;

namespace BrilaLin.Base
{
    public class AcademyBll : BaseBll
    {
        GenericRepository _genericRepository = new GenericRepository();

        public async Task<News> GetAbout()
        {
            string _url = "http://backend.example/api/Academy/GetAbout";
            return await _genericRepository.GetAsync<News>(_url, "");
        }
        public async Task<News> GetAboutApp()
        {
            string _url = "http://backend.example/api/Academy/GetAboutApp";
            return await _genericRepository.GetAsync<News>(_url, "");
        }
        public async Task<News> GetPrivacy()
        {
            string _url = "http://backend.example/api/Academy/GetPrivacy";
            return await _genericRepository.GetAsync<News>(_url, "");
        }
    }
}
