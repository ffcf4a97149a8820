using System.Collections.Generic;
using System.Windows;

namespace ACCWidgets
{
    /// <summary>
    /// The user's profile, kept in a local file encrypted under the machine's key.
    /// </summary>
    public class WidgetProfile
    {
        public List<CarItem> DefaultCarSkins { get; set; }
    }

    /// <summary>
    /// A car skin of the catalogue; the settings list shows these.
    /// </summary>
    public class CarItem
    {
        public int Id { get; set; }
        public int SkinNumber { get; set; }
        /// <summary>
        /// 1 when the skin is unlocked.
        /// </summary>
        public int Status { get; set; }
        public bool Default { get; set; }
        public string Model { get; set; }
        public string SkinImage { get; set; }
        public string ManufImage { get; set; }
        public string CarGroup { get; set; }
        public Visibility ButtonVisibility { get; set; }
    }
}
