/*
 * While a WPF window is maximized, caps its maximum size at the primary screen's work area;
 * otherwise the cap is lifted. This runs once at once and again on every state change.
 */
using System.Windows;

namespace Pellato.Data.Commons.CS
{
    /// <summary>
    /// 窗口全屏行为修正
    /// </summary>
    public class FullScreenManager
    {
        /// <summary>
        /// 最大化的窗口不超出工作区（不遮住任务栏）
        /// </summary>
        public static void RepairWpfWindowFullScreenBehavior(Window window)
        {
            if (window == null) return;
            KeepToWorkArea(window);
            // Each call adds one more handler, so repairing the same window twice runs the fix
            // twice per change.
            window.StateChanged += (sender, e) => KeepToWorkArea(window);
        }

        static void KeepToWorkArea(Window window)
        {
            bool maximized = window.WindowState == WindowState.Maximized;
            window.MaxWidth = maximized ? SystemParameters.WorkArea.Width : double.PositiveInfinity;
            window.MaxHeight = maximized ? SystemParameters.WorkArea.Height : double.PositiveInfinity;
        }
    }
}
