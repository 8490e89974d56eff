/*
 * Hosts a read-only Windows Forms RichTextBox in WPF, which callers fill with ClearText and
 * AppendText and read back with GetText.
 */
using System.Windows.Controls;
using System.Windows.Forms.Integration;

namespace kwControl.WinformPanel
{
    /// <summary>
    /// 计划文本框: a Windows Forms RichTextBox hosted in WPF.
    /// </summary>
    public class PlanTextBox : UserControl
    {
        /// <summary>
        /// ReadOnly blocks only typing; AppendText still writes.
        /// </summary>
        private readonly System.Windows.Forms.RichTextBox _text = new System.Windows.Forms.RichTextBox { ReadOnly = true };

        public PlanTextBox()
        {
            Content = new WindowsFormsHost { Child = _text };
        }

        public void ClearText()
        {
            _text.Clear();
        }

        public void AppendText(string text)
        {
            _text.AppendText(text);
        }

        public string GetText()
        {
            return _text.Text;
        }
    }
}
