/*
 * Posts records to the backend's AppLog endpoints through GenericRepository: error reports, and
 * push tokens carried in the same AppError shape. No token is sent, and the reply, read back as
 * AppError, is discarded.
 */
using System.Threading.Tasks;
using BrilaLin.Repository;
using BrilaLin.Model;

namespace BrilaLin.Base
{
    public class AppLogBll : BaseBll
    {
        GenericRepository _genericRepository = new GenericRepository();

        public async Task InsertLogData(AppError error)
        {
            string _url = "http://backend.example/api/AppLog/InsertLogData";
            await _genericRepository.PostAsync<AppError>(_url, error, "");
        }
        public async Task InsertToken(AppError token)
        {
            string _url = "http://backend.example/api/AppLog/InsertToken";
            await _genericRepository.PostAsync<AppError>(_url, token, "");
        }
    }
}
