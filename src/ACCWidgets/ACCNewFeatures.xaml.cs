using System.Windows;

namespace ACCWidgets
{
    /// <summary>
    /// The message window App.OpenNewFeaturesWindow shows: a header and a text.
    /// </summary>
    public partial class ACCNewFeatures : Window
    {
        public ACCNewFeatures(string header, string text)
        {
            InitializeComponent();
            Title = header;
            this.header.Text = header;
            this.text.Text = text;
        }

        private void Ok_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
