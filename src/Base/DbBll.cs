/*
 * Keeps a small local SQLite database in the app data folder. It stores one generated device GUID
 * and a saved playback position for each video. Every method opens its own connection through
 * getSQLConnection and disposes it before returning, so no connection is shared between calls.
 * Reads swallow all exceptions and fall back to a sentinel: null for the GUID and "0" for a
 * position. The existence checks use those sentinels to choose between creating, inserting and
 * updating rows.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using SQLite;
using BrilaLin.Model;
using BrilaLin.Repository;
using BrilaLin.Extensions;
using Plugin.Settings;

namespace BrilaLin.Base
{
    public class DbBll
    {
        private static object collisionLock = new object();
        /// <summary>
        /// Opens a new connection to dev.db3, and sqlite-net creates the file if it is missing. The
        /// second argument stores DateTime values as ticks.
        /// </summary>
        public SQLiteConnection getSQLConnection()        
        {
            SQLiteConnection mysQLiteConn;
            try
            {
                string strPath = "dev.db3";
                var path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), strPath);
                mysQLiteConn = new SQLiteConnection(path, true);
            }
            catch (Exception ex)
            {
                 throw;
            }
            return mysQLiteConn;
        }
        /// <summary>
        /// On the first run GetData fails because the table does not exist yet. The table is
        /// therefore created before a fresh GUID is inserted, and later runs return the stored
        /// GUID.
        /// </summary>
        public string GetDeviceID()
        {
            string devguid = "";
            if (!ChkDataExist())
            {
                using (var conn = getSQLConnection())
                {
                    var result = conn.CreateTable<DeviceDB>();
                    devguid = InsertData();
                }
            }
            else
            {
                devguid = GetData();
            }
            return devguid;
        }
        public bool ChkDataExist()
        {
            if (string.IsNullOrEmpty(GetData()))
            {
                return false;
            }
            else
            {
                return true;
            }
        }
        public string InsertData()
        {
            var guid = Guid.NewGuid().ToString();
            using (var conn = getSQLConnection())
            {
                var result = conn.Insert(new DeviceDB() { DeviceGUID = guid.ToString() });
            }
            return guid.ToString();
        }
        public string GetData()
        {
            string guid = null;
            try
            {
                using (var conn = getSQLConnection())
                {
                    // Reads only the first row. A missing table and an empty table both raise an
                    // exception, which the catch turns into null.
                    guid = conn.Table<DeviceDB>().Select(xx => xx).ToList()[0].DeviceGUID.ToString();
                }
            }
            catch (Exception ex)
            {
                guid = null;
            }
            return guid;
        }
        public string GetVideoPosition(int videoid)
        {
            string strpos = "0";
            if (!ChkVedioPositionDataExist(videoid))
            {
                strpos = "0";
            }
            else
            {
                strpos = GetVideoPositionData(videoid);
            }
            return strpos;
        }
        string GetVideoPositionData(int videoid)
        {
            string strpos = "0";
            try
            {
                using (var conn = getSQLConnection())
                {
                    // Any failure, including no row for this id, yields "0". That is the same
                    // value GetVideoPosition returns for an unknown video.
                    strpos = conn.Table<VideoPositionDB>().Where(xx => xx.VideoID == videoid).ToList()[0].Position;
                }
            }
            catch (Exception ex)
            {
                strpos = "0";
            }
            return strpos;
        }
        public async Task<TimeSpan> InsertVideoData(int videoid,TimeSpan t)
        {
            try
            {
                using (var conn = getSQLConnection())
                {
                    // Runs on every save so that the first save creates the table. Errors here are
                    // ignored, and the insert or update below still runs.
                    var result = conn.CreateTable<VideoPositionDB>();
                }
            }
            catch (Exception ex)
            {

            }
            // Positions are stored with TimeSpan.ToString(): 1 min 30 s becomes "00:01:30" and
            // zero becomes "00:00:00". A saved row therefore never reads as the "0" sentinel, and
            // a second save for the same video takes the Update branch.
            if (!ChkVedioPositionDataExist(videoid))
            {
                using (var conn = getSQLConnection())
                {
                    var result = conn.Insert(new VideoPositionDB() { VideoID = videoid, Position  = t.ToString() });
                }
            }
            else
            {
                using (var conn = getSQLConnection())
                {
                    var result = conn.Update(new VideoPositionDB() { VideoID = videoid, Position = t.ToString() });
                }
            }
           
            return t;
        }
        bool ChkVedioPositionDataExist(int videoid)
        {
            if (GetVideoPositionData(videoid) == "0")
            {
                return false;
            }
            else
            {
                return true;
            }
        }
     
    }
}
