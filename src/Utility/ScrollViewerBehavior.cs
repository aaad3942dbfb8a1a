using System.Windows;
using System.Windows.Controls;

namespace Weather.Client.Utility
{
    /// <summary>
    /// ScrollViewer.HorizontalOffset is read-only; this attached property can be animated and
    /// scrolls the ScrollViewer it is set on.
    /// </summary>
    public static class ScrollViewerBehavior
    {
        public static readonly DependencyProperty HorizontalOffsetProperty = DependencyProperty.RegisterAttached(
            "HorizontalOffset", typeof(double), typeof(ScrollViewerBehavior),
            new UIPropertyMetadata(0.0, (d, e) => ((ScrollViewer)d).ScrollToHorizontalOffset((double)e.NewValue)));
    }
}
