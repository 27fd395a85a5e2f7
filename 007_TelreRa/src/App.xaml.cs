using System.Windows;

namespace TelreRa
{
    public partial class App : Application
    {
    }
}
