/*
 * Describes one selectable server entry: its name, address, port, group, status, an enable flag
 * and a selection state. Only IsSelected raises a change notification through the Notify base.
 * Bound views therefore refresh on selection but not when other properties change. ServerStatus
 * marks a server as normal or in an exception state.
 */
namespace Protocol.Models
{
    public class ServerModel : Notify
    {
        private bool _isSelected;
        /// <summary>
        /// 选中
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // The field is set before the event is raised, so handlers that read IsSelected
                // see the new value. There is no equality check, so the event fires even when the
                // value is unchanged.
                _isSelected = value;
                this.RaisePropertyChanged("IsSelected");
            }
        }

        private string _serverName;
        /// <summary>
        /// 服务器名称
        /// </summary>
        public string ServerName
        {
            get { return _serverName; }
            set { _serverName = value; }
        }

        private string _address;
        /// <summary>
        /// 地址
        /// </summary>
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        private int _port;
        /// <summary>
        /// 端口
        /// </summary>
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        private string _groupName;
        /// <summary>
        /// 组名
        /// </summary>
        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }

        private ServerStatus _serverStatus;
        /// <summary>
        /// 服务器状态
        /// </summary>
        public ServerStatus ServerStatus
        {
            get { return _serverStatus; }
            set { _serverStatus = value; }
        }

        /// <summary>
        /// Starts false, so a new entry counts as unavailable until a caller enables it.
        /// </summary>
        private bool _IsEnable = false;
        /// <summary>
        /// 是否可用
        /// </summary>
        public bool IsEnable
        {
            get { return _IsEnable;}
            set { _IsEnable = value;}
        }
    }

    /// <summary>
    /// Normal is zero, so a new ServerModel reports Normal until set.
    /// </summary>
    public enum ServerStatus : int
    {
        Normal = 0x00,
        Exception = 0x01
    }
}
