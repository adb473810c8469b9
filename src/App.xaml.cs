/*
 * Starts the application by storing the parsed command-line arguments in CommonDataManager and
 * loading the mobile-layout registry information, both before the main window is created and
 * shown. The window's Loaded handler then opens the files given on the command line.
 */
using System;
using System.Windows;
using CYBETO.FormDesigner;
using CYBETO.FormDesigner.Common.CommandLine;
using CYBETO.FormDesigner.ViewModel.Manager;

namespace FormDesigner
{
    /// <summary>
    /// アプリケーション(Program.Mainから起動される)
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// 起動時処理:コマンドライン引数を解析し、モバイルレイアウトのレジストリ情報を読み込んでからメインウィンドウを表示する
        /// </summary>
        /// <param name="e">起動イベント引数</param>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            CommonDataManager.Instance.CommandLineInfo = new CommandLineInfo(Environment.GetCommandLineArgs());
            MobileLayoutDataManager.Instance.LoadMobileLayoutRegistryInfo();
            new MainWindow().Show();
        }
    }
}
