/*
 * Each radio button's Tag names a tool type, and checking a button parses that tag and stores it
 * as the core project's chosen tool.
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
    /// UseTools.xaml 的交互逻辑
    /// </summary>
    public partial class UseTools : UserControl
    {
        public UseTools()
        {
            InitializeComponent();
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            var toolTag = ((RadioButton)sender).Tag.ToString();

            // Enum.Parse throws if the tag names no EToolType member.
            kwBasety.Enums.EToolType tooltype = (kwBasety.Enums.EToolType)(Enum.Parse(typeof(kwBasety.Enums.EToolType), toolTag));
            App.AppCoreProject.UseToolChoiceItem = tooltype;


        }
    }
}
