/*
 * Starts the WPF application: reads Setting.json, picks the game type from the command line and
 * shows a login panel in one window whose content is a grid. A successful login replaces the panel
 * with the main layout. A failed one shows a game chooser, whose choice retitles the window and
 * starts a fresh login for that game. The main layout ties a menu tab control to three content
 * panels and switches their visibility by tab index.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using kwBasety.Enums;
using ixdaDex.ViewLogin;

namespace ixdaDex
{
    /// <summary>
    /// 程序入口：主窗口、登录、主界面
    /// </summary>
    public partial class Start : Application
    {
        private Window _mainWin;
        private Grid _root;
        private string[] _args;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            _args = e.Args;
            ReadSetting(Path.Combine(AppContext.BaseDirectory, "Setting.json"));
            // Takes the first argument that names a defined game type; "99" parses as a number but
            // fails IsDefined and is skipped, and with no match the first enum value is used.
            var game = e.Args.Select(a => Enum.TryParse(a, out EGameType g) && Enum.IsDefined(g) ? (EGameType?)g : null).FirstOrDefault(g => g != null)
                ?? Enum.GetValues<EGameType>()[0];
            _root = new Grid();
            _mainWin = new Window { Content = _root, Title = game.ToDescription(), Width = 1280, Height = 800, WindowStartupLocation = WindowStartupLocation.CenterScreen };
            MainWindow = _mainWin;
            ShowLogin(game);
            _mainWin.Show();
        }

        /// <summary>
        /// 读取服务器地址与DNS列表（Setting.json）
        /// </summary>
        private static void ReadSetting(string path)
        {
            if (!File.Exists(path)) return;
            // The file must be a JSON object of string lists, such as
            // {"SerAddress":[...],"DnsServer":[...]}; a missing key leaves the current value in
            // place.
            var set = JsonSerializer.Deserialize<Dictionary<string, List<string>>>(File.ReadAllText(path));
            if (set.TryGetValue("SerAddress", out var ser)) kwBasemo.App.HelpwinPathProject._SerAddress = ser;
            // Both fields receive the same list instance, so a later change made through either
            // one is seen by the other.
            if (set.TryGetValue("DnsServer", out var dns)) elreTra.UpApp.UpApp.DnsServers = DnsServer = dns;
        }

        /// <summary>
        /// DNS服务器（版本、提示记录）
        /// </summary>
        internal static List<string> DnsServer = new List<string>();

        private void ShowLogin(EGameType game)
        {
            var login = new LoginPanel(_args.ToList(), game);
            // The handler removes the panel from the grid on both outcomes before the next view is
            // added.
            login.LoadingCompleted += (ok, control) =>
            {
                _root.Children.Remove(control);
                if (ok) ShowMain();
                else
                {
                    var games = new GamePanel();
                    games.GameChosen += chosen =>
                    {
                        _root.Children.Remove(games);
                        _mainWin.Title = chosen.ToDescription();
                        // Each choice builds a new LoginPanel with the same startup arguments, so
                        // repeated failures cycle between the chooser and login.
                        ShowLogin(chosen);
                    };
                    _root.Children.Add(games);
                }
            };
            _root.Children.Add(login);
        }

        private void ShowMain()
        {
            _mainWin.Title = kwBasemo.App.AppCoreProject.GameType.ToDescription();
            new ViewModel.LoadMainWin().Loading(_mainWin);

            var title = new TitleControl.TitleMemu();
            title.AgainStartEvent += (s, e) =>
            {
                // Launches a new copy with the original arguments and then ends this process at
                // once.
                Process.Start(Environment.ProcessPath, _args);
                Environment.Exit(0);
            };
            var center = new View.MainPanel();
            var tools = new ViewTools.MainPanel { Visibility = Visibility.Collapsed };
            var narrow = new ViewNarrow.MainPanel { Visibility = Visibility.Collapsed };
            var menu = new View.MenuItem();
            // 菜单页与内容页一一对应：前七项对应主面板的七个标签，工具与缩水各占一个面板
            UIElement[] menus = { new ViewMenu.Plan(), new ViewMenu.PlanTest(), new ViewMenu.AllSee(), new ViewMenu.IndexTrend(),
                new ViewMenu.IndexSum(), new ViewMenu.ColdHeat(), new ViewMenu.Missing(), new ViewMenu.UseTools(), new ViewMenu.NarrowTool() };
            string[] headers = { "方案投注", "方案检测", "全景", "走势图表", "当红指标", "冷热分析", "遗漏数据", "实用工具", "缩水工具" };
            for (int i = 0; i < menus.Length; i++)
                menu.TB_MainItem.Items.Add(new TabItem { Header = headers[i], Content = menus[i] });
            menu.TB_MainItem.SelectionChanged += (s, e) =>
            {
                // SelectionChanged bubbles up from selectors inside the tabs, so only events
                // raised by the menu itself are handled.
                if (e.OriginalSource != menu.TB_MainItem) return;
                int index = menu.TB_MainItem.SelectedIndex;
                // Tabs 0 to 6 show the centre panel and select its matching tab, 7 shows tools and
                // 8 shows narrow; for example, index 3 selects centre tab 3, and -1 hides all
                // three.
                center.Visibility = index < 7 ? Visibility.Visible : Visibility.Collapsed;
                tools.Visibility = index == 7 ? Visibility.Visible : Visibility.Collapsed;
                narrow.Visibility = index == 8 ? Visibility.Visible : Visibility.Collapsed;
                if (index >= 0 && index < 7) center.TB_MainItem.SelectedIndex = index;
            };

            var side = new DockPanel { Width = 260 };
            var choice = new View.ChoiceItem();
            DockPanel.SetDock(choice, Dock.Top);
            side.Children.Add(choice);
            // 充值页在 SitePanel 由隐藏变为显示时载入（它在 Loaded 中才订阅 IsVisibleChanged）
            var site = new View.SitePanel { Visibility = Visibility.Collapsed };
            site.Loaded += (s, e) => site.Visibility = Visibility.Visible;
            side.Children.Add(site);

            var dock = new DockPanel();
            // Top-docked items stack in this order; the body is added last and, as the DockPanel's
            // last child, fills the remaining space.
            foreach (var top in new UIElement[] { title, menu, new View.LottNumb() })
            {
                DockPanel.SetDock(top, Dock.Top);
                dock.Children.Add(top);
            }
            DockPanel.SetDock(side, Dock.Right);
            dock.Children.Add(side);
            var body = new Grid();
            body.Children.Add(center);
            body.Children.Add(tools);
            body.Children.Add(narrow);
            dock.Children.Add(body);
            _root.Children.Add(dock);
            // The initial visibilities already match tab 0, so the layout is correct even if this
            // assignment raises no change.
            menu.TB_MainItem.SelectedIndex = 0;
        }
    }
}
