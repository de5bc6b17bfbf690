// Stands in for the Windows Phone platform: the Silverlight base classes that the game's code
// calls, with no XAML, layout or rendering.
namespace System.Windows
{
    using System.Collections.Generic;

    public class PropertyMetadata
    {
        public PropertyMetadata(object defaultValue)
        {
            DefaultValue = defaultValue;
        }

        public object DefaultValue { get; private set; }
    }

    public class DependencyProperty
    {
        private DependencyProperty(Type propertyType, PropertyMetadata typeMetadata)
        {
            PropertyType = propertyType;
            Metadata = typeMetadata;
        }

        internal Type PropertyType { get; private set; }

        internal PropertyMetadata Metadata { get; private set; }

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            return new DependencyProperty(propertyType, typeMetadata);
        }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> _values = new Dictionary<DependencyProperty, object>();

        /// <summary>
        /// A property never set reads as its metadata's default, else as its type's default.
        /// </summary>
        public object GetValue(DependencyProperty dp)
        {
            object value;
            if (_values.TryGetValue(dp, out value))
                return value;
            if (dp.Metadata != null)
                return dp.Metadata.DefaultValue;
            return dp.PropertyType.IsValueType ? Activator.CreateInstance(dp.PropertyType) : null;
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            _values[dp] = value;
        }
    }

    public class FrameworkElement : DependencyObject
    {
        public object DataContext { get; set; }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public enum MessageBoxButton
    {
        OK,
        OKCancel
    }

    public enum MessageBoxResult
    {
        None,
        OK,
        Cancel
    }

    /// <summary>
    /// Writes each message to standard output, keeps it in Shown for a test to read, and answers OK.
    /// </summary>
    public static class MessageBox
    {
        public static readonly List<string> Shown = new List<string>();

        public static MessageBoxResult Show(string messageBoxText)
        {
            return Show(messageBoxText, string.Empty, MessageBoxButton.OK);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine(messageBoxText);
            Shown.Add(messageBoxText);
            return MessageBoxResult.OK;
        }
    }

    public class Application
    {
        private static readonly Application _current = new Application();

        public static Application Current
        {
            get { return _current; }
        }

        private readonly Dictionary<object, object> _resources = new Dictionary<object, object>();

        public IDictionary<object, object> Resources
        {
            get { return _resources; }
        }
    }
}

namespace System.Windows.Controls
{
    public class UserControl : FrameworkElement
    {
        /// <summary>
        /// Loads no XAML here; the SDK generates the real one from the control's .xaml file.
        /// </summary>
        protected void InitializeComponent()
        {
        }
    }

    public class Button : FrameworkElement
    {
        public object Content { get; set; }
    }
}

namespace System.Windows.Data
{
    using System.Globalization;

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}

namespace System.Windows.Navigation
{
    /// <summary>
    /// Keeps the page last navigated to in Source; no page is loaded.
    /// </summary>
    public class NavigationService
    {
        public Uri Source { get; private set; }

        public bool Navigate(Uri source)
        {
            Source = source;
            return true;
        }
    }
}

namespace Microsoft.Phone.Controls
{
    using System.Windows;
    using System.Windows.Navigation;

    public class PhoneApplicationPage : FrameworkElement
    {
        private readonly NavigationService _navigationService = new NavigationService();

        public NavigationService NavigationService
        {
            get { return _navigationService; }
        }

        /// <summary>
        /// Loads no XAML here; the SDK generates the real one from the page's .xaml file.
        /// </summary>
        protected void InitializeComponent()
        {
        }
    }
}
