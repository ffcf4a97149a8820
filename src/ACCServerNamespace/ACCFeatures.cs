/*
 * Declares a WPF window type that adds no members to Window.
 */
using System.Windows;

namespace ACCServerNamespace
{
    public class ACCFeatures : Window
    {
    }
}
