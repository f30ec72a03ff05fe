using System.ComponentModel;

namespace Common
{
    /// <summary>A callback that takes and returns any values; raised on the UI thread.</summary>
    public delegate object[] MyHandler(params object[] paras);

    /// <summary>A background job run by a BackgroundWorker; its results go to the finish callback.</summary>
    public delegate object[] MyBkgndHandler(BackgroundWorker bgw, params object[] paras);

    /// <summary>One background job: what it shows as its action, the work, the finish callback and their values.</summary>
    public class BgwArgu
    {
        public string action;
        public MyBkgndHandler work;
        public MyHandler finish;
        public object[] paras;

        public BgwArgu(string action, MyBkgndHandler work, MyHandler finish, object[] paras)
        {
            this.action = action;
            this.work = work;
            this.finish = finish;
            this.paras = paras;
        }
    }
}
