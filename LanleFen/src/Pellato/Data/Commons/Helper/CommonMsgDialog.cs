/*
 * Shows a message box with a fixed title and a warning or information icon. The box is owned by
 * the given window, or else by Const.OwnerWindow.
 */
using System.Windows;
using Pellato.Data.Help;

namespace Pellato.Data.Commons.Helper
{
    /// <summary>
    /// 通用消息框
    /// </summary>
    public class CommonMsgDialog
    {
        /// <summary>
        /// 显示消息，owner 为空时以主窗口为所有者
        /// </summary>
        public static MessageBoxResult ShowMsg(string message, bool isWarning, MessageBoxButton button, Window owner)
        {
            // The as cast turns an OwnerWindow that is not a Window into null, and the box is then
            // shown without an owner.
            owner = owner ?? Const.OwnerWindow as Window;
            MessageBoxImage image = isWarning ? MessageBoxImage.Warning : MessageBoxImage.Information;
            return owner == null ? MessageBox.Show(message, "提示", button, image) : MessageBox.Show(owner, message, "提示", button, image);
        }
    }
}
