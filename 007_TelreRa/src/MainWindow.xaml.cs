/*
 * Shows error-server messages newest first: the window subscribes to the server's message event,
 * starts the server and exposes the collection through DataContext, then on closing unsubscribes
 * and stops the server.
 */
using System.Collections.ObjectModel;
using System.Windows;

namespace TelreRa
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private static ObservableCollection<string> _messages;
        public static ObservableCollection<string> messages => _messages;

        public MainWindow()
        {
            BRIDATOErrorServer.service.NouveauMessageDispo += service_NouveauMessageDispo;
            BRIDATOErrorServer.Start();

            _messages = new ObservableCollection<string>();

            // XAML bindings resolve against this window.
            DataContext = this;

            InitializeComponent();
        }

        private void service_NouveauMessageDispo(string message)
        {
            // Index 0 puts each new message at the top.
            messages.Insert(0, message);
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            BRIDATOErrorServer.service.NouveauMessageDispo -= service_NouveauMessageDispo;
            BRIDATOErrorServer.Stop();
        }
    }
}
