using ACCServerNamespace;
using System.Windows;

namespace ACCWidgets
{
    /// <summary>
    /// The settings window: it hosts ACCSettings and fills it with the program's folder.
    /// </summary>
    public partial class Library : Window
    {
        public Library()
        {
            InitializeComponent();
            accSettings.SetGuidesFolder(ACCData.GlobalConnection.ApplicationFolder);
        }
    }
}
