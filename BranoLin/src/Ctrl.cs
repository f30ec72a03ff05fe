/*
 * Base for an instrument part. It holds a name, a user control and an IMethod data object, lets
 * the host subscribe four callbacks, and disables its control while the instrument is busy.
 * Subclasses find sibling parts by asking the host, through the retInstruCtrls callback, for the
 * full part list.
 */
namespace BranoLin
{
	using Common;
	using Common.ICtrls;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;

	public class Ctrl : ICtrl
	{
		//委托事件
		private GetAuxiHandler getAuxi;
		private RetInstruCtrlsHandler retInstruCtrls;
		private InstruShowStatusHandler instruShowStatus;
		private WriteLogHandler writeLog;
		//名称
		private string name;
		//界面对象
		private UserControl display;
		//内部数据
		private IMethod method;

		//名称
		public virtual string Name
		{
			get
			{
				return this.name;
			}
			protected set
			{
				this.name = value;
			}
		}

		//登陆时置相关控件参数
		public virtual void Instru_Login()
		{
		}

		//关闭时,主软件调用
		public virtual void Instru_Closing()
		{
		}

		//自用界面
		public virtual UserControl Display
		{
			get
			{
				return this.display;
			}
			protected set
			{
				this.display = value;
			}
		}

		//自用数据
		public virtual IMethod Method
		{
			get
			{
				return this.method;
			}
			protected set
			{
				this.method = value;
			}
		}

		public virtual bool DisplayMethodRefresh(bool read)
		{
			return true;
		}

		//控件处理监视
		public virtual void View(Content content)
		{
		}

		public virtual void NotifyInstruChanged(InstruState old, InstruState state)
		{
			// Only Process0 and WaveScan count as busy. Every other state re-enables the control,
			// so leaving either of those states undoes the disable.
			bool busy = (state == InstruState.Process0) || (state == InstruState.WaveScan);

			// A part without a user control has nothing to disable.
			if (this.Display != null) this.Display.Enabled = !busy;
		}

		//Product中订阅委托事件
		public event GetAuxiHandler OnGetAuxi
		{
			// Synchronized accessors lock on this instance, so handlers added or removed from
			// several threads are not lost.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.getAuxi += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.getAuxi -= value;
			}
		}

		public event RetInstruCtrlsHandler OnRetInstruCtrls
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.retInstruCtrls += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.retInstruCtrls -= value;
			}
		}

		public event InstruShowStatusHandler OnInstruShowStatus
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.instruShowStatus += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.instruShowStatus -= value;
			}
		}

		public event WriteLogHandler OnWriteLog
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.writeLog += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.writeLog -= value;
			}
		}

		//扩展函数
		protected Sampler RetSampler()
		{
			// With no host subscribed there is no list to search. Null is returned here, the same
			// result as when no Sampler is present.
			if (this.retInstruCtrls == null) return null;

			List<ICtrl> ctrls = this.retInstruCtrls();
			foreach (ICtrl ctrl in ctrls)
			{
				// The first Sampler in list order is returned, and any later ones are ignored.
				if (ctrl is Sampler) return ctrl as Sampler;
			}
			return null;
		}

		protected Manage RetInstruManage()
		{
			if (this.retInstruCtrls == null) return null;

			List<ICtrl> ctrls = this.retInstruCtrls();
			foreach (ICtrl ctrl in ctrls)
			{
				if (ctrl is Manage) return ctrl as Manage;
			}
			return null;
		}
	}
}
