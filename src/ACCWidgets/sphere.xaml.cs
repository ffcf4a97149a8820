using System.Windows.Controls;

namespace ACCWidgets
{
    /// <summary>
    /// The g-force dot that ACCMainWidget.CalcGForce moves across the gauge.
    /// </summary>
    public partial class sphere : UserControl
    {
        public sphere()
        {
            InitializeComponent();
        }
    }
}
