// Stand-in for the Syncfusion.DataSource.Portable assembly (not Syncfusion's code), written from
// the app's calls: XAML GroupDescriptors and the filter in src/Views/CoursesList.xaml.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace Syncfusion.DataSource
{
    public class GroupDescriptor
    {

        public string PropertyName { get; set; }
    }

    public class GroupResult
    {
        public GroupResult(object key, IList<object> items) { Key = key; Items = items; }

        public object Key { get; }
        public IList<object> Items { get; }
    }

    /// <summary>Filters Source into DisplayItems and groups them by the first GroupDescriptor.</summary>
    public class DataSource
    {
        IEnumerable source;
        List<object> displayItems = new List<object>();
        List<GroupResult> groups = new List<GroupResult>();

        public DataSource()
        {
            GroupDescriptors.CollectionChanged += (s, e) => Regroup();
        }

        public IEnumerable Source
        {
            get => source;
            set { source = value; Refresh(); }
        }

        public ObservableCollection<GroupDescriptor> GroupDescriptors { get; } = new ObservableCollection<GroupDescriptor>();

        public Func<object, bool> Filter { get; set; }

        /// <summary>The items of Source that pass Filter, in Source order.</summary>
        public IList DisplayItems => displayItems;

        /// <summary>DisplayItems grouped by the first GroupDescriptor's property (empty when there is none).</summary>
        public IList<GroupResult> Groups => groups;

        public event NotifyCollectionChangedEventHandler FilterChanged;

        public void RefreshFilter()
        {
            Refresh();
            FilterChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        void Refresh()
        {
            var items = source?.Cast<object>() ?? Enumerable.Empty<object>();
            var filter = Filter;
            displayItems = (filter == null ? items : items.Where(filter)).ToList();
            Regroup();
        }

        void Regroup()
        {
            var name = GroupDescriptors.FirstOrDefault(d => !string.IsNullOrEmpty(d?.PropertyName))?.PropertyName;
            groups = name == null
                ? new List<GroupResult>()
                : displayItems.GroupBy(item => GetValue(item, name))
                              .Select(g => new GroupResult(g.Key, g.ToList()))
                              .ToList();
        }

        static object GetValue(object item, string propertyName) =>
            item?.GetType().GetProperty(propertyName)?.GetValue(item);
    }
}
