// Stand-in for WPF (PresentationFramework), which does not run here: only the members that
// LocalizationManager.IsDesignTime uses. No WPF application runs in this process, so
// Application.Current is null and nothing is ever in design mode.
namespace System.Windows
{
    public class Window
    {
    }

    public class Application
    {
        public static Application Current
        {
            get { return null; }
        }

        public Window MainWindow { get; set; }
    }
}

namespace System.ComponentModel
{
    using System.Windows;

    public static class DesignerProperties
    {
        public static bool GetIsInDesignMode(Window element)
        {
            return false;
        }
    }
}
