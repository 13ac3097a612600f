using System.Windows;

namespace createLibHeaderFile
{
    public partial class App : Application
    {
    }
}
