using System.Collections.Generic;
using Common.ICtrls;

namespace Common.MethodUC
{
    /// <summary>The host's wrapper of one plug-in control.</summary>
    public class Ctrl
    {
        public ICtrl iCtrl { get; private set; }
        public string file_group_name;
        public Ctrl(ICtrl iCtrl) { this.iCtrl = iCtrl; }
        public virtual bool IsLocking { get { return false; } }
    }

    /// <summary>One loaded plug-in product, the file it came from and the host wrappers of its controls.</summary>
    public class ComProtocol
    {
        public IProduct iComProtocol;
        public string file;
        public List<Ctrl> Ctrls = new List<Ctrl>();
    }
}
