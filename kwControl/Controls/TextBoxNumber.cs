using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace kwControl.Controls
{
    /// <summary>
    /// 数字文本框: accepts the digits 0-9 only, typed or pasted.
    /// </summary>
    public class TextBoxNumber : TextBox
    {
        public TextBoxNumber()
        {
            InputMethod.SetIsInputMethodEnabled(this, false);
            DataObject.AddPastingHandler(this, (s, e) =>
            {
                if (!IsDigits(e.DataObject.GetData(typeof(string)) as string))
                {
                    e.CancelCommand();
                }
            });
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            e.Handled = !IsDigits(e.Text);
            base.OnPreviewTextInput(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // A space never reaches PreviewTextInput.
            e.Handled = e.Key == Key.Space;
            base.OnPreviewKeyDown(e);
        }

        private static bool IsDigits(string text)
        {
            return text != null && text.All(c => c >= '0' && c <= '9');
        }
    }
}
