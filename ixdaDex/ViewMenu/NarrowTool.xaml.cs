/*
 * Binds to the core project and, when a radio button is checked, parses its Tag into a narrow-tool
 * type stored on the shared narrow-tool project.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using kwBasety;
using kwBasemo;
using kwCore;

namespace ixdaDex.ViewMenu
{
    /// <summary>
    /// NarrowTool.xaml 的交互逻辑
    /// </summary>
    public partial class NarrowTool : UserControl
    {
        public NarrowTool()
        {
            InitializeComponent();
            base.DataContext = (App.AppCoreProject);
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            kwBasety.Enums.ENarrowToolType tooltype;
            bool parsed = Enum.TryParse(((RadioButton)sender).Tag.ToString(), out tooltype);
            // A tag that does not name an ENarrowToolType member leaves the current choice
            // unchanged.
            if (parsed)
            {
                App.NarrowToolProject.NarrowToolChoiceItem = tooltype;
            }
        }


    }
}
