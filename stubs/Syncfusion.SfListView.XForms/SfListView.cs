// Stand-in for the Syncfusion.SfListView.XForms assembly (not Syncfusion's code), written from
// the app's XAML (src/Views/*.xaml) and the tap handlers in src/Views/*.xaml.cs.
using System;
using System.Collections;
using System.Windows.Input;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public enum AutoFitMode { None, Height, DynamicHeight }

    public enum SelectionMode { None, Single, SingleDeselect, Multiple }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object itemData) { ItemData = itemData; }

        public object ItemData { get; }
    }

    public abstract class LayoutBase : BindableObject { }

    public class LinearLayout : LayoutBase { }

    public class GridLayout : LayoutBase
    {
        public static readonly BindableProperty SpanCountProperty =
            BindableProperty.Create(nameof(SpanCount), typeof(int), typeof(GridLayout), 2);

        public int SpanCount { get => (int)GetValue(SpanCountProperty); set => SetValue(SpanCountProperty, value); }
    }

    /// <summary>
    /// Shows one view per DataSource.DisplayItems item (under group headers when the DataSource groups),
    /// built from ItemTemplate in a StackLayout; tapping a view runs TapCommand.
    /// </summary>
    public class SfListView : ContentView
    {
        static BindableProperty Create<T>(string name, T defaultValue = default, BindingMode mode = BindingMode.OneWay, bool rebuild = false) =>
            BindableProperty.Create(name, typeof(T), typeof(SfListView), defaultValue, mode,
                propertyChanged: rebuild ? (b, o, n) => ((SfListView)b).OnSourceChanged() : (BindableProperty.BindingPropertyChangedDelegate)null);

        public static readonly BindableProperty ItemsSourceProperty = Create<IEnumerable>(nameof(ItemsSource), rebuild: true);
        public static readonly BindableProperty DataSourceProperty = BindableProperty.Create(nameof(DataSource), typeof(DataSource.DataSource), typeof(SfListView),
            propertyChanged: (b, o, n) => ((SfListView)b).OnDataSourceChanged((DataSource.DataSource)o, (DataSource.DataSource)n));
        public static readonly BindableProperty TapCommandProperty = Create<ICommand>(nameof(TapCommand));
        public static readonly BindableProperty SelectedItemProperty = Create<object>(nameof(SelectedItem), mode: BindingMode.TwoWay);
        public static readonly BindableProperty ItemTemplateProperty = Create<DataTemplate>(nameof(ItemTemplate), rebuild: true);
        public static readonly BindableProperty GroupHeaderTemplateProperty = Create<DataTemplate>(nameof(GroupHeaderTemplate), rebuild: true);
        /// <summary>
        /// LayoutManager is stored but never read here, so a GridLayout still stacks items in one
        /// column, unlike Syncfusion's GridLayout, which lays them out in SpanCount columns.
        /// </summary>
        public static readonly BindableProperty LayoutManagerProperty = Create<LayoutBase>(nameof(LayoutManager));
        public static readonly BindableProperty ItemSpacingProperty = Create<Thickness>(nameof(ItemSpacing), rebuild: true);
        /// <summary>
        /// In this stub AutoFitMode, SelectionBackgroundColor, IsScrollBarVisible and ItemSize are
        /// stored and never read, so they change neither item size nor look.
        /// </summary>
        public static readonly BindableProperty AutoFitModeProperty = Create(nameof(AutoFitMode), AutoFitMode.None);
        public static readonly BindableProperty SelectionBackgroundColorProperty = Create(nameof(SelectionBackgroundColor), Color.Default);
        public static readonly BindableProperty IsScrollBarVisibleProperty = Create(nameof(IsScrollBarVisible), true);
        public static readonly BindableProperty ItemSizeProperty = Create(nameof(ItemSize), 48d);
        public static readonly BindableProperty SelectionModeProperty = Create(nameof(SelectionMode), SelectionMode.Single);

        /// <summary>
        /// All item views are built at once in a StackLayout with no ScrollView, so this list
        /// neither scrolls nor virtualizes, unlike Syncfusion's SfListView.
        /// </summary>
        readonly StackLayout items = new StackLayout { Spacing = 0 };

        public SfListView()
        {
            Content = items;
            LayoutManager = new LinearLayout();
            DataSource = new DataSource.DataSource();
        }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataSource.DataSource DataSource { get => (DataSource.DataSource)GetValue(DataSourceProperty); set => SetValue(DataSourceProperty, value); }
        public ICommand TapCommand { get => (ICommand)GetValue(TapCommandProperty); set => SetValue(TapCommandProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }
        public DataTemplate GroupHeaderTemplate { get => (DataTemplate)GetValue(GroupHeaderTemplateProperty); set => SetValue(GroupHeaderTemplateProperty, value); }
        public LayoutBase LayoutManager { get => (LayoutBase)GetValue(LayoutManagerProperty); set => SetValue(LayoutManagerProperty, value); }
        public Thickness ItemSpacing { get => (Thickness)GetValue(ItemSpacingProperty); set => SetValue(ItemSpacingProperty, value); }
        public AutoFitMode AutoFitMode { get => (AutoFitMode)GetValue(AutoFitModeProperty); set => SetValue(AutoFitModeProperty, value); }
        public Color SelectionBackgroundColor { get => (Color)GetValue(SelectionBackgroundColorProperty); set => SetValue(SelectionBackgroundColorProperty, value); }
        public bool IsScrollBarVisible { get => (bool)GetValue(IsScrollBarVisibleProperty); set => SetValue(IsScrollBarVisibleProperty, value); }
        public double ItemSize { get => (double)GetValue(ItemSizeProperty); set => SetValue(ItemSizeProperty, value); }
        public SelectionMode SelectionMode { get => (SelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }

        void OnDataSourceChanged(DataSource.DataSource oldSource, DataSource.DataSource newSource)
        {
            if (oldSource != null) oldSource.FilterChanged -= OnFilterChanged;
            if (newSource != null) newSource.FilterChanged += OnFilterChanged;
            OnSourceChanged();
        }

        void OnFilterChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) => Rebuild();

        void OnSourceChanged()
        {
            var dataSource = DataSource;
            if (dataSource != null && !ReferenceEquals(dataSource.Source, ItemsSource))
                dataSource.Source = ItemsSource;
            Rebuild();
        }

        void Rebuild()
        {
            items.Children.Clear();
            var dataSource = DataSource;
            if (dataSource == null) return;
            if (GroupHeaderTemplate != null && dataSource.Groups.Count > 0)
            {
                foreach (var group in dataSource.Groups)
                {
                    AddView(GroupHeaderTemplate, group, tappable: false);
                    foreach (var item in group.Items) AddView(ItemTemplate, item, tappable: true);
                }
            }
            else
            {
                foreach (var item in dataSource.DisplayItems) AddView(ItemTemplate, item, tappable: true);
            }
        }

        void AddView(DataTemplate template, object item, bool tappable)
        {
            if (template is DataTemplateSelector selector) template = selector.SelectTemplate(item, this);
            var content = template?.CreateContent();
            var view = content as View;
            if (content is ViewCell cell) { view = cell.View; cell.View = null; }
            if (view == null) return;
            view.BindingContext = item;
            if (tappable)
            {
                view.Margin = ItemSpacing;
                var tap = new TapGestureRecognizer();
                tap.Tapped += (s, e) => OnItemTapped(item);
                view.GestureRecognizers.Add(tap);
            }
            items.Children.Add(view);
        }

        /// <summary>Selects the item and runs TapCommand with an ItemTappedEventArgs.</summary>
        void OnItemTapped(object item)
        {
            // Any mode but None just sets SelectedItem, so SingleDeselect never clears a selection
            // on a second tap and Multiple keeps only the last item, unlike Syncfusion's list.
            if (SelectionMode != SelectionMode.None) SelectedItem = item;
            var args = new ItemTappedEventArgs(item);
            var command = TapCommand;
            if (command != null && command.CanExecute(args)) command.Execute(args);
        }
    }
}
