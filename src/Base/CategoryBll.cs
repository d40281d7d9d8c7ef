/*
 * Loads course categories from the backend and keeps them in a bindable collection, raising
 * PropertyChanged each time that collection is replaced.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using BrilaLin.Repository;
using BrilaLin.Model;
using BrilaLin.Extensions;

namespace BrilaLin.Base
{
    public class CategoryBll : BaseBll
    {
        GenericRepository _genericRepository = new GenericRepository();

        ObservableCollection<CourseCategory> _cats;
        public ObservableCollection<CourseCategory> Categorieslstt
        {
            get { return _cats; }
            set { _cats = value; OnPropertyChanged("Categorieslstt"); }
        }

        public async Task<IEnumerable<CourseCategory>> GetCategoriesAsync()
        {
            string _url = "https://api.learning.example/api/Category/GetCategories";
            var response = await _genericRepository.GetAsync<List<CourseCategory>>(_url, "");
            // A null response passes through ToObservableCollection as null, so Categorieslstt
            // becomes null and the method returns null.
            Categorieslstt = response.ToObservableCollection();
            return Categorieslstt;
        }
    }
}
