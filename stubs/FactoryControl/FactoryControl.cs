// Stand-in for FactoryControl, the maker's control library, which the package registry does not
// serve: plain WPF buttons and a text box under the names MainWindow.xaml uses.
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace FactoryControl
{
    public class CommonButton : Button
    {
    }

    public class CustomButton : Button
    {
    }

    public class CustomToggleButton : ToggleButton
    {
    }

    public class HintTextBox : TextBox
    {
    }
}
