/*
 * A WPF user control that pages horizontal strips of weather items by animating TranslateTransform
 * offsets: a daily strip, and an hourly strip that a toggle switches between a list and a chart.
 * Per-strip index fields hold the leftmost shown item. Each move updates an index, calls
 * GetInfoExcuted to re-enable the arrow buttons from the item counts in App.Locator.Main, then
 * animates the matching transform to minus index times item width. Main-window resizes recompute
 * how many 200-pixel items fit. On wide windows they also hide the daily arrows and snap that
 * strip back to its start.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using GalaSoft.MvvmLight.Messaging;
using Weather.Client.Utility;

namespace Weather.Client.View
{
    /// <summary>
    /// InfoControl.xaml 的交互逻辑
    /// </summary>
    public partial class InfoControl : UserControl
    {
        /// <summary>
        /// Shared by the click handlers and RenderAnimation. The daily and hourly transforms are
        /// attached to each list's WrapPanel in Loaded; the chart one is attached when the toggle
        /// is checked.
        /// </summary>
        TranslateTransform translateDaily = new TranslateTransform();
        TranslateTransform translateHourly = new TranslateTransform();
        TranslateTransform translateChart = new TranslateTransform();

        /// <summary>
        /// Index of the leftmost visible item per strip. Chart indexes count chart points, each 100
        /// pixels wide, rather than 200-pixel list items.
        /// </summary>
        int indexDaily = 0;
        int indexHourly = 0;
        int indexChart = 0;
        /// <summary>
        /// Number of whole 200-pixel items that fit. It stays 3 until the first main-window resize
        /// recomputes it.
        /// </summary>
        int hourlyCount=3;
        int dailyCount = 3;
        public InfoControl()
        {
            InitializeComponent();
            Application.Current.MainWindow.SizeChanged += MainWindow_SizeChanged;
            listDaily.PreviewMouseWheel += ListDaily_PreviewMouseWheel;
            listHourly.PreviewMouseWheel += ListHourly_PreviewMouseWheel;
            Chart.PreviewMouseWheel += Chart_PreviewMouseWheel;
            Loaded+=InfoControl_Loaded;
            // Any object sent on this token triggers a refresh of the arrow buttons' enabled
            // state.
            Messenger.Default.Register<object>(this, TokenHelper.GetInfo_Token, GetInfoExcuted);
        }

        private void Chart_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The wheel is marked handled and raised again as a bubbling MouseWheel from the chart
            // itself, with the chart as source, so the chart's ancestors get it once.
            e.Handled = true;
            MouseWheelEventArgs eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            eventArg.RoutedEvent = MouseWheelEvent;
            eventArg.Source = sender; 
            Chart.RaiseEvent(eventArg);
        }

        /// <summary>
        /// Runs its body on the UI thread through Dispatcher.Invoke. Hourly Right is enabled only
        /// while the current page does not reach the last item. Example with 24 items and
        /// hourlyCount 3: at index 21, 21 + 3 &lt; 23 is false, so it is disabled.
        /// </summary>
        private void GetInfoExcuted(object obj)
        {
            this.Dispatcher.Invoke(() =>
                  {
                      this.btnDailyLeftMove.IsEnabled = indexDaily > 0;
                      // The daily right click jumps straight to Count - 1, so after one click this
                      // button is disabled.
                      this.btnDailyRightMove.IsEnabled = indexDaily < App.Locator.Main.DailyItems.Count - 1;
                      if (this.btnToggleInfo.IsChecked == true)
                      {
                          this.btnHourlyLeft.IsEnabled = indexChart > 0;
                          // Chart mode pages hourlyCount * 2 points at a time, so with 24 items
                          // and hourlyCount 3, index 18 disables Right (18 + 6 < 23 fails).
                          this.btnHourlyRight.IsEnabled = indexChart < (App.Locator.Main.HourlyItems.Count - 1) && indexChart + hourlyCount * 2 < App.Locator.Main.HourlyItems.Count - 1;
                      }
                      else
                      { 
                          this.btnHourlyLeft.IsEnabled = indexHourly > 0;
                          this.btnHourlyRight.IsEnabled = indexHourly < (App.Locator.Main.HourlyItems.Count - 1) && indexHourly + hourlyCount<App.Locator.Main.HourlyItems.Count - 1;
                      }
                  });
        }


        private void InfoControl_Loaded(object sender, RoutedEventArgs e)
        {
            
            // Queued at Loaded priority so the list templates have produced their WrapPanel item
            // hosts. If none is found, FindVisualChild returns null and the assignment has no
            // target.
            Dispatcher.Invoke(() =>
            {
                this.btnDailyLeftMove.IsEnabled = indexDaily > 0;
                // Unlike GetInfoExcuted, this first pass uses the ListBox item counts instead of
                // the view-model collections.
                this.btnDailyRightMove.IsEnabled = indexDaily < listDaily.Items.Count - 1;
                this.btnHourlyLeft.IsEnabled = indexHourly > 0;
                this.btnHourlyRight.IsEnabled = indexHourly < listHourly.Items.Count - 1;
                FindVisualChild<WrapPanel>(this.listDaily).RenderTransform = translateDaily;
                FindVisualChild<WrapPanel>(this.listHourly).RenderTransform = translateHourly;
                Chart.DataTooltip = null;
            }, System.Windows.Threading.DispatcherPriority.Loaded);
            
        }

        /// <summary>
        /// Re-raises the wheel as a MouseWheel on the daily list, with the hourly list as source.
        /// The preview event is not marked handled, so it also continues on the hourly list.
        /// </summary>
        private void ListHourly_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            MouseWheelEventArgs eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            eventArg.RoutedEvent = MouseWheelEvent;
            eventArg.Source = sender;
            listDaily.RaiseEvent(eventArg);

        }

        /// <summary>
        /// Mirror of the hourly handler: the wheel is re-raised on the hourly list.
        /// </summary>
        private void ListDaily_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            MouseWheelEventArgs eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            eventArg.RoutedEvent = MouseWheelEvent;
            eventArg.Source = sender;
            listHourly.RaiseEvent(eventArg);
            
        }

        private void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            double width = this.ActualWidth;
            double dailyWidth = dailyCanvas.ActualWidth;
            double hourlyWidth = hourlyCanvas.ActualWidth;
            // The cast applies to the width before dividing, so this is integer division. Example:
            // 650 pixels gives 650 / 200 = 3 items.
            hourlyCount = (int)hourlyWidth / 200;
            dailyCount = (int)dailyWidth / 200;
            // At 1460 pixels or wider, the daily arrows are hidden and the strip is reset to
            // offset 0 in 10 ms.
            if (width >= 1460)
            {
                this.btnDailyLeftMove.Visibility = Visibility.Hidden;
                this.btnDailyRightMove.Visibility = Visibility.Hidden;
                dailyLeftMove(10);
                return;
            }
            this.btnDailyLeftMove.Visibility = Visibility.Visible;
            this.btnDailyRightMove.Visibility = Visibility.Visible;
        }

        private void btnDailyLeftMove_Click(object sender, RoutedEventArgs e)
        {
            dailyLeftMove();
        }

        /// <summary>
        /// 每天：时间线向左滚动
        /// </summary>
        /// <param name="timeSpan"></param>
        private void dailyLeftMove(int timeSpan = 500)
        {
            indexDaily = 0;
            GetInfoExcuted(null);
            RenderAnimation(0, translateDaily, timeSpan);
        }

        private void btnDailyRightMove_Click(object sender, RoutedEventArgs e)
        {
            indexDaily = listDaily.Items.Count-1;
            GetInfoExcuted(null);
            // With dailyCount 3, the target is -((7 - 3) * 200) = -800 pixels.
            RenderAnimation(-((7-dailyCount) * 200), translateDaily, 500);
        }


        /// <summary>
        /// Animates the attached ScrollViewerBehavior.HorizontalOffset on the list's first
        /// ScrollViewer with sine easing. HoldEnd keeps the final offset after the storyboard ends.
        /// </summary>
        private void ScrollViewerAnimation(ListBox list, double from, double end, TimeSpan span, bool autoReverse = false)
        {
            Storyboard story = new Storyboard();
            DoubleAnimation doubleAnim = new DoubleAnimation();
            doubleAnim.EasingFunction = new SineEase() { EasingMode = EasingMode.EaseInOut };
            doubleAnim.From = from;
            doubleAnim.To = end;
            doubleAnim.Duration = span;
            doubleAnim.AutoReverse = autoReverse;
            doubleAnim.SpeedRatio = 1;
            story.Duration = span;
            story.Children.Add(doubleAnim);
            var scrollViewer = FindVisualChild<ScrollViewer>(list);
            Storyboard.SetTarget(doubleAnim, scrollViewer);
            Storyboard.SetTargetProperty(doubleAnim, new PropertyPath(ScrollViewerBehavior.HorizontalOffsetProperty));
            story.FillBehavior = FillBehavior.HoldEnd;
            story.Begin();
        }

        /// <summary>
        /// Depth-first search in child order that tests each child before descending into it.
        /// Returns the first match, or null when the subtree has none.
        /// </summary>
        private childItem FindVisualChild<childItem>(DependencyObject obj)
            where childItem : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is childItem)
                {
                    return (childItem)child;
                }
                else
                {
                    childItem childOfChild = FindVisualChild<childItem>(child);

                    if (childOfChild != null)
                        return childOfChild;
                }
            }

            return null;
        }

        /// <summary>
        /// No From value is set, so the animation starts from the transform's current X and an
        /// interrupted move continues smoothly. The first and last 20% of the duration accelerate
        /// and decelerate.
        /// </summary>
        private void RenderAnimation(double value, TranslateTransform translate,int span = 1000)
        {
            TimeSpan timeSpan = TimeSpan.FromMilliseconds(span);
            DoubleAnimation eachStepAnimation = new DoubleAnimation(value, timeSpan);
            eachStepAnimation.DecelerationRatio = 0.2;
            eachStepAnimation.AccelerationRatio = 0.2;
            translate.BeginAnimation(TranslateTransform.XProperty, eachStepAnimation);
        }

        private void btnHourlyLeft_Click(object sender, RoutedEventArgs e)
        {
            if (this.btnToggleInfo.IsChecked == true)
            {
                // Steps of hourlyCount * 2 points at 100 pixels each move the same width as
                // hourlyCount list items at 200. Example: index 4 with hourlyCount 3 gives -2,
                // which is clamped to 0.
                indexChart-=hourlyCount*2;
                if (indexChart < 0)
                {
                    indexChart = 0;
                }
                GetInfoExcuted(null);
                RenderAnimation(-indexChart * 100, translateChart);
            }
            else
            {
                indexHourly -= hourlyCount;
                if (indexHourly < 0)
                {
                    indexHourly = 0;
                }
                GetInfoExcuted(null);
                RenderAnimation(-indexHourly * 200, translateHourly);
            }
        }

        private void btnHourlyRight_Click(object sender, RoutedEventArgs e)
        {
            if (this.btnToggleInfo.IsChecked==true)
            {
                // There is no upper clamp here. Further presses are stopped only by GetInfoExcuted
                // disabling the button once the last page is reached.
                indexChart += hourlyCount * 2;
                GetInfoExcuted(null);
                RenderAnimation(-indexChart * 100, translateChart);
            }
            else
            {
                indexHourly += hourlyCount;
                GetInfoExcuted(null);
                RenderAnimation(-indexHourly * 200, translateHourly);
            }
        }

        private void btnToggleInfo_Checked(object sender, RoutedEventArgs e)
        {
            Chart.Visibility = Visibility.Visible;
            listHourly.Visibility = Visibility.Hidden;
            // The chart transform is attached to the chart's first FrameworkElement descendant
            // each time the toggle is checked, then reset to offset 0 with its index and buttons.
            FindVisualChild<FrameworkElement>(Chart).RenderTransform = translateChart;
            indexChart = 0;
            GetInfoExcuted(null);
            RenderAnimation(0, translateChart, 10);
        }

        /// <summary>
        /// Shows the list and snaps it back to index 0 in 10 ms. indexChart is left as is, because
        /// checking the toggle resets it.
        /// </summary>
        private void btnToggleInfo_Unchecked(object sender, RoutedEventArgs e)
        {
            Chart.Visibility = Visibility.Hidden;
            listHourly.Visibility = Visibility.Visible;
            indexHourly = 0;
            GetInfoExcuted(null);
            RenderAnimation(0, translateHourly, 10);
        }
    }
}
