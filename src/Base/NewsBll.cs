/*
 * Provides news items either from a fixed in-memory list or from the backend's latest-news
 * endpoint. Only the network path stores its result in Newslstt, which notifies bound views when
 * it is replaced. GetNews builds a new list on each call and leaves Newslstt alone. The class has
 * no access modifier, so it is internal to its assembly.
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
    class NewsBll : BaseBll
    {
        GenericRepository _genericRepository = new GenericRepository();

        ObservableCollection<News> _news;
        /// <summary>
        /// The setter raises OnPropertyChanged("Newslstt"), so a binding to this property rebinds
        /// when the list is swapped.
        /// </summary>
        public ObservableCollection<News> Newslstt
        {
            get { return _news; }
            set { _news = value; OnPropertyChanged("Newslstt"); }
        }

        /// <summary>
        /// Returns five entries with Ids 1 to 5 whose other fields are identical. Code holds
        /// date-formatted text rather than a number.
        /// </summary>
        public List <News> GetNews ()
        {
            return new List<News>()
            {
                new News
                { Id=1,
                    TitleAr="اعلان هام",
                    Description="سنقوم بعمل دورات مخفضة باسعار رمزية ",
                    Code="01-07-2020", ImageURL="https://images.unsplash.com/photo-1530453029958-05ad3266af54?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=737&q=80" },


                           new News
                { Id=2,
                    TitleAr="اعلان هام",
                    Description="سنقوم بعمل دورات مخفضة باسعار رمزية ",
                    Code="01-07-2020", ImageURL="https://images.unsplash.com/photo-1530453029958-05ad3266af54?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=737&q=80" },


                                      new News
                { Id=3,
                    TitleAr="اعلان هام",
                    Description="سنقوم بعمل دورات مخفضة باسعار رمزية ",
                    Code="01-07-2020", ImageURL="https://images.unsplash.com/photo-1530453029958-05ad3266af54?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=737&q=80" },

                                                            new News
                { Id=4,
                    TitleAr="اعلان هام",
                    Description="سنقوم بعمل دورات مخفضة باسعار رمزية ",
                    Code="01-07-2020", ImageURL="https://images.unsplash.com/photo-1530453029958-05ad3266af54?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=737&q=80" },


                                                                                        new News
                { Id=5,
                    TitleAr="اعلان هام",
                    Description="سنقوم بعمل دورات مخفضة باسعار رمزية ",
                    Code="01-07-2020", ImageURL="https://images.unsplash.com/photo-1530453029958-05ad3266af54?ixlib=rb-1.2.1&ixid=eyJhcHBfaWQiOjEyMDd9&auto=format&fit=crop&w=737&q=80" }

            };
        }
        public async Task<IEnumerable<News>> GetAllNewsAsync()
        {
            // The endpoint takes no parameters, so every caller gets the same news whatever the
            // student or course.
            string _url = "http://backend.example/api/GetLatestNewsJson";
            var response = await _genericRepository.GetAsync<List<News>>(_url,"");
            // Unlike the lecture and notification loaders, this one converts and assigns the
            // response without a null check, then returns the same collection.
            Newslstt = response.ToObservableCollection();

            return Newslstt;
        }
    }
}
