/*
 * Settings panel that lists cars from the shared car skin data, shows the global feature ID and
 * user name once SetGuidesFolder is called, and copies that ID or opens a web invite on click.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ACCWidgets
{
    public partial class ACCSettings : System.Windows.Controls.UserControl
    {
        private string _folder;

        public ACCSettings()
        {
            InitializeComponent();
            // The list is bound to the shared car list when the control is constructed.
            featureStatus.ItemsSource = ACCServerNamespace.ACCData.CarSkins.CarList;

        }

        public void SetGuidesFolder(string folder)
        {
            _folder = folder;
            featureIDLabel.Content = ACCServerNamespace.ACCData.GlobalFeatures.FeatureID;
            // Shows "Not defined" when the user name is null or empty.
            user.Content = (!string.IsNullOrEmpty(ACCServerNamespace.ACCData.GlobalFeatures.UserName))?ACCServerNamespace.ACCData.GlobalFeatures.UserName:"Not defined";
        }

        private void Image_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // UseShellExecute lets the shell open the URL in the default browser rather than run
            // it as an executable.
            var ps = new ProcessStartInfo("https://discord.com/invite/example")
            {
                UseShellExecute = true,
                Verb = "open"
            };
            Process.Start(ps);
        }

        private void copy_Click(object sender, RoutedEventArgs e)
        {
            Clipboard.SetText(ACCServerNamespace.ACCData.GlobalFeatures.FeatureID);
        }
    }
}
