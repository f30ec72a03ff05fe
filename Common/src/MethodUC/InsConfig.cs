using System.Collections.Generic;

namespace Common.MethodUC
{
    /// <summary>The instrument configuration of a method: the controls of the instrument.</summary>
    public class InsConfigPart : mPart
    {
        public List<Ctrl> ctrls = new List<Ctrl>();
    }
}
