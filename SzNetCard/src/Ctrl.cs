/*
 * Base implementation of the instrument control contract: every hook is a no-op or a fixed default
 * that derived controls override, and its one real behaviour is disabling the display while the
 * instrument is busy. RetSampler and RetInstruManage ask the host, through the OnRetInstruCtrls
 * event, for its list of controls and pick one of a given type, so they only work once the host
 * has subscribed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Common.ICtrls;

namespace SzNetCard {
    public class Ctrl : ICtrl {
        public virtual string Name { get; protected set; }

        public virtual void Instru_Login() {
        }

        public virtual void Instru_Closing() {
        }

        public virtual UserControl Display { get; protected set; }

        public virtual IMethod Method { get; protected set; }

        public virtual Boolean DisplayMethodRefresh(bool read) {
            return true;
        }

        public virtual void View(Content content) {
        }

        public virtual void NotifyInstruChanged(InstruState old, InstruState state) {
            // Only WaveScan and Process0 count as busy, so any other state, including the old one
            // being either of those, re-enables the display.
            Boolean busy = (state == InstruState.WaveScan || state == InstruState.Process0);
            if (Display != null) Display.Enabled = !busy;
        }

        public event GetAuxiHandler OnGetAuxi;

        public event RetInstruCtrlsHandler OnRetInstruCtrls;

        public event InstruShowStatusHandler OnInstruShowStatus;

        public event WriteLogHandler OnWriteLog;

        /// <summary>
        /// Gives null both when no host handler is subscribed and when the list holds no Sampler,
        /// and the first Sampler in list order wins.
        /// </summary>
        protected Sampler RetSampler() {
            if (OnRetInstruCtrls == null) return null;
            List<ICtrl> ctrls = OnRetInstruCtrls();
            foreach (ICtrl ctrl in ctrls) {
                if (ctrl is Sampler) return ctrl as Sampler;
            }
            return null;
        }

        /// <summary>
        /// Same lookup as RetSampler but for Manage; the first match wins if several are listed.
        /// </summary>
        protected Manage RetInstruManage() {
            if (OnRetInstruCtrls == null) return null;
            List<ICtrl> ctrls = OnRetInstruCtrls();
            foreach (ICtrl ctrl in ctrls) {
                if (ctrl is Manage) return ctrl as Manage;
            }
            return null;
        }
    }
}
