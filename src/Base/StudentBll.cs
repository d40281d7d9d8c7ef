/*
 * Handles the student side of login: checking credentials, logging actions, validating the device,
 * changing the password and building a local visitor account. The device checks read platform data
 * through the IDeviceData dependency service and post it to the backend. They write the outcome
 * into Application.Current.Properties as flags that outlive the call. The class is internal and
 * keeps the last student it returned in std.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using BrilaLin.Repository;
using BrilaLin.Model;
using BrilaLin.Extensions;
using Xamarin.Forms;
using Plugin.DeviceInfo;
using BrilaLin.Contracts.Services.General;

namespace BrilaLin.Base
{
    class StudentBll : BaseBll
    {
        GenericRepository _genericRepository = new GenericRepository();

        Student std;


        ObservableCollection<Student> _students;
        public ObservableCollection<Student> Studentlstt
        {
            get { return _students; }
            set { _students = value; OnPropertyChanged("Studentlstt"); }
        }
        public async Task<Student> GetStudentData(string user, string pass)
        {
            // Only UserName and Password carry input; the other fields go out as empty defaults.
            // The method returns the server's reply, not this object.
            var post = new Student { Active=false, Email=null, ID=0,Mask=null,Name=null, UserName=user,Password=pass };
            string Url = "https://backend.example/api/Login/ChkAccount";

           
                std = await _genericRepository.PostAsync<Student>(Url, post, "");
            
           
            return std;
        }
        public async Task InsertLogData(int studentid, DeviceData d,string action)
        {
            // The action text goes into the tmp query parameter, while the device details go in
            // the POST body.
            string _url = "http://backend.example/api/Login/AddLog?id=" + studentid.ToString()+"&tmp="+ action;
            
               await _genericRepository.PostAsync<DeviceData>(_url, d, "");

        }
        public async Task ValidateEmulator(int sid)
        {
            DeviceData d = Xamarin.Forms.DependencyService.Get<IDeviceData>().GetDeviceData();
                var ut = await CheckIsEmulatorDevice(sid, d);
                // A failed check sets IsPhysicalDevice to false and stores the server's
                // ValidationError. A passing check sets only the flag, so an earlier
                // DeviceValidError stays in place.
                if (!ut.Valid)
                {
                    Application.Current.Properties["IsPhysicalDevice"] = false;
                Application.Current.Properties["DeviceValidError"] = ut.ValidationError;
                    
                }
                else
                {
                    Application.Current.Properties["IsPhysicalDevice"] = true;
                }



        }
        public async Task<DeviceData> CheckIsEmulatorDevice(int userid, DeviceData d)
        {
            string _url = "http://backend.example/api/Login/CheckEmulator?id="+ userid.ToString();
            return await _genericRepository.PostAsync<DeviceData>(_url, d, "");
        }
        public async Task<DeviceData> VaidateDevice(int userid, DeviceData d)
        {
            string _url = "http://backend.example/api/Login/ValidateDevice?id=" + userid.ToString();
            return await _genericRepository.PostAsync<DeviceData>(_url, d, "");
        }
        public async Task ValidateDevice(int sid)
        {
            DeviceData d = Xamarin.Forms.DependencyService.Get<IDeviceData>().GetDeviceData();
            var ut = await VaidateDevice(sid, d);
            if (!ut.Valid)
            {
                Application.Current.Properties["IsDeviceValid"] = false;
                // Shares the DeviceValidError key with ValidateEmulator, so whichever check fails
                // last decides the stored text.
                Application.Current.Properties["DeviceValidError"] = ut.ValidationError;

            }
            else
            {
                Application.Current.Properties["IsDeviceValid"] = true;
            }



        }
        public async Task ChangePassword(int userid, string pass)
        {
            string _url = "https://backend.example/api/Login/Put?id=" + userid.ToString();
            // The new password is sent as the PUT body, and the response is ignored.
            await _genericRepository.PutAsync<string>(_url, pass, "");



        }

        public Student GetStudentVisitorData()
        {
            // Built locally with no network call: ID is 0, Active is true and the password is
            // empty.
            std = new Student
            {
                Active = true,
                Email = null,
                ID = 0,
                Mask= "visitor;VISITOR_TOKEN_PLACEHOLDER",
                Name = "زائر",
                UserName="visitor",
                Password =""


            };
            return std;
        }

        public async Task<DeviceData> CheckIsBlackListDevice(string id, DeviceData d)
        {
            // Unlike the other device calls, this one takes the id as a string and puts it into
            // the query as given.
            string _url = "http://backend.example/api/Login/IsBlackListDevice?id=" + id;
            return await _genericRepository.PostAsync<DeviceData>(_url, d, "");
        }
    }
}
