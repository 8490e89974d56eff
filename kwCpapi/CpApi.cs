using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Microsoft.Win32;

namespace kwCpapi
{
    /// <summary>
    /// 号码处理、文件与界面辅助
    /// </summary>
    public interface ICpApi
    {
        void SaveFrameworkElementToImage(FrameworkElement element);
        void SaveFileToFolder(List<KeyValuePair<string, string>> files, string title);
        void SaveTextFile(string filter, string content);
        List<string[]> GetLotteryNumberList(bool isLott, bool isGroupNumb, List<string[]> baseNumbers);
        List<string[]> LotteryFormat(string text, bool filter, List<string[]> baseNumbers);
        List<string[]> SingleToGroup(List<string[]> numbers);
        T FindVisualParent<T>(DependencyObject child) where T : class;
        T GetVisualChild<T>(DependencyObject parent) where T : class;
    }

    public class CpApi : ICpApi
    {
        /// <summary>
        /// 文件的 MD5（小写十六进制）；文件不存在时为空
        /// </summary>
        public string GetFileMD5(string filePath)
        {
            if (!File.Exists(filePath)) return string.Empty;
            using (FileStream stream = File.OpenRead(filePath))
            {
                return System.Convert.ToHexStringLower(MD5.HashData(stream));
            }
        }

        /// <summary>
        /// 全部号码：各位号码池的笛卡尔积；isLott 时一注内不重号，isGroupNumb 时每种组合只留一注（排序后）
        /// </summary>
        public List<string[]> GetLotteryNumberList(bool isLott, bool isGroupNumb, List<string[]> baseNumbers)
        {
            IEnumerable<string[]> bets = new[] { new string[0] };
            foreach (string[] pool in baseNumbers)
            {
                bets = bets.SelectMany(b => pool.Where(n => !isLott || !b.Contains(n)).Select(n => b.Append(n).ToArray()));
            }
            return isGroupNumb ? SingleToGroup(bets.ToList()) : bets.ToList();
        }

        /// <summary>
        /// 输入的号码整理为注：号码池都是一位数时每串数字为一注（如 123），否则每行（或 , ; | 之间）为一注、
        /// 号码以任意非数字分隔（如 01 02）；每个号码须在其位的号码池中。filter 时去掉一注内有重号的，重复的注只留一注
        /// </summary>
        public List<string[]> LotteryFormat(string text, bool filter, List<string[]> baseNumbers)
        {
            int count = baseNumbers.Count;
            IEnumerable<string[]> tokens = baseNumbers.All(a => a.All(n => n.Length == 1))
                ? Regex.Matches(text ?? "", @"\d+").Select(m => m.Value.Select(c => c.ToString()).ToArray())
                : Regex.Split(text ?? "", @"[\r\n,;|]+").Select(s => Regex.Matches(s, @"\d+").Select(m => m.Value).ToArray());
            HashSet<string> seen = new HashSet<string>();
            List<string[]> result = new List<string[]>();
            foreach (string[] token in tokens.Where(t => count > 0 && t.Length == count))
            {
                string[] bet = token.Select((n, i) => baseNumbers[i].FirstOrDefault(b => b.TrimStart('0') == n.TrimStart('0'))).ToArray();
                if (!bet.Contains(null) && (!filter || bet.Distinct().Count() == count) && seen.Add(string.Join(" ", bet)))
                {
                    result.Add(bet);
                }
            }
            return result;
        }

        /// <summary>
        /// 直选转组选：每注号码排序，相同组合只留一注
        /// </summary>
        public List<string[]> SingleToGroup(List<string[]> numbers)
        {
            HashSet<string> seen = new HashSet<string>();
            return numbers.Select(a => a.OrderBy(n => n, System.StringComparer.Ordinal).ToArray()).Where(a => seen.Add(string.Join(" ", a))).ToList();
        }

        /// <summary>
        /// 保存文本（另存为对话框）
        /// </summary>
        public void SaveTextFile(string filter, string content)
        {
            SaveFileDialog dialog = new SaveFileDialog() { Filter = filter };
            if (dialog.ShowDialog() == true)
            {
                File.WriteAllText(dialog.FileName, content);
            }
        }

        /// <summary>
        /// 选择文件夹，每项写为 “Key.txt”
        /// </summary>
        public void SaveFileToFolder(List<KeyValuePair<string, string>> files, string title)
        {
            OpenFolderDialog dialog = new OpenFolderDialog() { Title = title };
            if (dialog.ShowDialog() == true)
            {
                foreach (KeyValuePair<string, string> file in files)
                {
                    File.WriteAllText(Path.Combine(dialog.FolderName, file.Key + ".txt"), file.Value);
                }
            }
        }

        /// <summary>
        /// 截图：控件画为 PNG，存到用户选择的文件
        /// </summary>
        public void SaveFrameworkElementToImage(FrameworkElement element)
        {
            SaveFileDialog dialog = new SaveFileDialog() { Filter = "PNG图片（*.png）|*.png" };
            if (dialog.ShowDialog() == true)
            {
                RenderTargetBitmap bitmap = new RenderTargetBitmap((int)element.ActualWidth, (int)element.ActualHeight, 96, 96, PixelFormats.Pbgra32);
                bitmap.Render(element);
                PngBitmapEncoder encoder = new PngBitmapEncoder();
                encoder.Frames.Add(BitmapFrame.Create(bitmap));
                using (FileStream stream = File.Create(dialog.FileName))
                {
                    encoder.Save(stream);
                }
            }
        }

        /// <summary>
        /// 可视树中最近的 T 类型上级（含自身）；没有时为 null
        /// </summary>
        public T FindVisualParent<T>(DependencyObject child) where T : class
        {
            while (child != null && !(child is T))
            {
                child = VisualTreeHelper.GetParent(child);
            }
            return child as T;
        }

        /// <summary>
        /// 可视树中第一个 T 类型下级（深度优先）；没有时为 null
        /// </summary>
        public T GetVisualChild<T>(DependencyObject parent) where T : class
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T found = child as T ?? GetVisualChild<T>(child);
                if (found != null) return found;
            }
            return null;
        }
    }
}
