/*
 * Starts the repair window; the command-line arguments, joined into one string, are stored in a
 * static property that the window reads as the installer path.
 */
using System.Windows;
using System.Windows.Markup;

namespace ExcelRepair {
	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App : Application {

		private void Application_Startup(object sender, StartupEventArgs e) {
			Consts.ExcelSetUpPath = string.Concat(e.Args);
			Window1 f = new Window1();
			f.Show();
		}
	}

	/// <summary>
	/// 存放全局变量
	/// </summary>
	public static class Consts {
		private static string executableFile;
		public static string ExcelSetUpPath {
			get {
				return executableFile;
			}
			set {
				executableFile = value;
			}
		}
	}

}
