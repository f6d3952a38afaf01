/*
 * Root object read from VersionInfo.xml. Nodes starts as an empty list and holds one entry per
 * listed file.
 */
using System.Collections.Generic;

namespace Launcher.Model
{
    public class FileVerList
    {
        private List<FileVerNode> _Nodes = new List<FileVerNode>();
        public List<FileVerNode> Nodes
        {
            get { return _Nodes; }
            set { _Nodes = value; }
        }
    }
}
