using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace kwControl.Controls
{
    /// <summary>
    /// 数字文本框: accepts the digits 0-9 and one decimal point, typed or pasted.
    /// </summary>
    public class TextBoxNumber : TextBox
    {
        public TextBoxNumber()
        {
            InputMethod.SetIsInputMethodEnabled(this, false);
            DataObject.AddPastingHandler(this, (s, e) =>
            {
                if (!IsNumber(e.DataObject.GetData(typeof(string)) as string))
                {
                    e.CancelCommand();
                }
            });
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            e.Handled = !IsNumber(e.Text);
            base.OnPreviewTextInput(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // A space never reaches PreviewTextInput.
            e.Handled = e.Key == Key.Space;
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        /// Digits and points only, and no more than one point in the text once the input replaces the selection.
        /// </summary>
        private bool IsNumber(string text)
        {
            return text != null && text.All(c => c == '.' || (c >= '0' && c <= '9'))
                && (Text.Remove(SelectionStart, SelectionLength) + text).Count(c => c == '.') <= 1;
        }
    }
}
