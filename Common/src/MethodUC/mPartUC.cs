using System;
using System.Windows.Forms;

namespace Common.MethodUC
{
    /// <summary>
    /// The editor of one method part. ShowPart keeps the given part as ptFmMtd and edits a copy in
    /// part; Adopt writes the controls back and raises OnAdopt once OnCanWrite allows it.
    /// </summary>
    public class mPartUC : UserControl
    {
        /// <summary>Enabled while there are edits not yet adopted.</summary>
        public Button btnAdopt = new Button();
        /// <summary>The copy being edited.</summary>
        protected mPart part;
        /// <summary>The part from the method.</summary>
        protected mPart ptFmMtd;

        /// <summary>Asked before adopting; the reply object[]{bool} decides.</summary>
        public event MyHandler OnCanWrite;
        /// <summary>Raised after the edits were adopted into the part.</summary>
        public event MyHandler OnAdopt;

        public void ShowPart(mPart p)
        {
            throw new NotImplementedException();
        }

        /// <summary>Enables btnAdopt when the controls differ from the part.</summary>
        public void RefreshAdopt()
        {
            throw new NotImplementedException();
        }

        /// <summary>read: part to the controls; otherwise the controls to part. False when a value is invalid.</summary>
        protected virtual bool Refresh(bool read)
        {
            throw new NotImplementedException();
        }
    }
}
