/*
 * Drives a serial acquisition card. Connect opens the named port and starts a background worker,
 * and bytes from the port are appended to a shared buffer. The worker cuts 8-byte frames out of
 * that buffer and hands each one as a Package to the two channels, minus the zero offsets.
 * Main_Load loads the port name and offsets first, and Main_FormClosing closes the port before
 * saving them. ConnState is 0 when closed, 1 when open and 2 after a read error.
 */
namespace BranoLin
{
	using Common.ICtrls;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.IO.Ports;
	using System.Runtime.CompilerServices;
	using System.Threading;
	using System.Windows.Forms;

	internal class Product : IProduct
	{
		public static int tick;
		public static BranoLinArc arc = new BranoLinArc();
		private Sampler sampler1;
		private Sampler sampler2;
		private Channel channel1;
		private Channel channel2;
		private ConnFm dlgConn;
		private SerialPort comm;
		private BackgroundWorker bgwPickPackage;
		private List<byte> buffer = new List<byte>();
		//委托事件
		private WriteLogHandler writeLog;
		//状态
		private int connState;
		//信息
		private string connInfo;
		//Controls
		private List<ICtrl> onCtrls;
		private List<ICtrl> offCtrls;

		//仪器信息
		public virtual string Company
		{
			get
			{
				return "Example Instruments Ltd.";
			}
		}

		public virtual string Name
		{
			get
			{
				return "串口采集卡";
			}
		}

		public virtual string Descript
		{
			get
			{
				return "版本1.0.0.1";
			}
		}

		public Product()
		{
			// Channels 1 and 2 get indexes 0 and 1 and a reference back to this product. The
			// fields keep them so each frame can be submitted to them.
			this.OnCtrls = new List<ICtrl>
			{
				new Descript("仪器描述1"),
				new Descript("仪器描述2") ,
				(sampler1 = new Sampler("进样信息1")),
				(sampler2 = new Sampler("进样信息2")),
				(channel1 = new Channel(this, "通道1", 0)),
				(channel2 = new Channel(this, "通道2", 1)),
				new Manage("管理1"),
				new Manage("管理2")
			};
		}

		//初始化主窗体调用
		public void Main_Load()
		{
			arc.Load();
			this.Connect(arc.COM.Trim());
		}

		public void Main_FormClosing()
		{
			this.Disconnect();
			arc.Save();
		}

		//连接状态
		public int ConnState
		{
			get
			{
				return this.connState;
			}
			protected set
			{
				this.connState = value;
			}
		}

		//连接信息
		public string ConnInfo
		{
			get
			{
				return this.connInfo;
			}
			protected set
			{
				this.connInfo = value;
			}
		}

		//连接配置窗体
		public Form ConnFm
		{
			get
			{
				// The dialog is built on first use and then reused.
				if (this.dlgConn == null)
				{
					this.dlgConn = new ConnFm(this);
				}
				return this.dlgConn;
			}
		}

		//功能函数
		public int Connect(string com)
		{
			try
			{
				// Any earlier port and worker are shut down before a new port is opened.
				if (this.ConnState != 0)
				{
					this.Disconnect();
				}
				lock (this.buffer)
				{
					this.buffer.Clear();
				}
				this.comm = new SerialPort();
				this.comm.DataReceived += this.comm_DataReceived;
				this.comm.PortName = com;
				this.comm.Open();
				this.writeLog("仪器配置", com + "开启", null);
				this.bgwPickPackage = new BackgroundWorker();
				this.bgwPickPackage.WorkerSupportsCancellation = true;
				this.bgwPickPackage.WorkerReportsProgress = true;
				this.bgwPickPackage.DoWork += this.bgwPickPackage_DoWork;
				this.bgwPickPackage.ProgressChanged += this.bgwPickPackage_ProgressChanged;
				this.bgwPickPackage.RunWorkerAsync();
				return this.ConnState = (this.comm.IsOpen ? 1 : 0);
			}
			catch (Exception ex)
			{
				// On any exception the message goes to ConnInfo, and the state held at that moment
				// is returned.
				this.ConnInfo = ex.Message;
				return this.ConnState;
			}
		}

		public void Disconnect()
		{
			// The state drops to 0 before the worker is cancelled. The worker only stops at its
			// next loop check, not at once.
			this.ConnState = 0;
			this.ConnInfo = "";
			lock (this.buffer)
			{
				this.buffer.Clear();
			}
			if ((this.bgwPickPackage != null) && this.bgwPickPackage.IsBusy)
			{
				this.bgwPickPackage.CancelAsync();
			}
			if ((this.comm != null) && this.comm.IsOpen)
			{
				this.comm.Close();
			}
		}

		/// <summary>
		/// Runs on a serial-port thread, or on the frame worker. All waiting bytes are appended
		/// under the lock. ConnState 2 marks a read error.
		/// </summary>
		private void comm_DataReceived(object sender, SerialDataReceivedEventArgs e)
		{
			try
			{
				tick++;
				// The read is under the lock too, as the frame worker also calls this.
				lock (this.buffer)
				{
					int bytesToRead = this.comm.BytesToRead;
					byte[] received = new byte[bytesToRead];
					this.comm.Read(received, 0, bytesToRead);
					this.buffer.AddRange(received);
				}
			}
			catch (Exception ex)
			{
				this.ConnState = 2;
				this.ConnInfo = ex.Message;
			}
		}

		private void bgwPickPackage_DoWork(object sender, DoWorkEventArgs e)
		{
			BackgroundWorker worker = sender as BackgroundWorker;

			while (!worker.CancellationPending)
			{
				// Mono never raises DataReceived, so the worker also takes what the port holds.
				if (this.comm.IsOpen && this.comm.BytesToRead > 0) this.comm_DataReceived(this.comm, null);

				bool header;
				bool found = false;
				// Checking and reading a frame hold the lock, as the port's reads and Disconnect
				// change the buffer.
				lock (this.buffer)
				{
					// A frame needs two header bytes four apart: byte 0 is 0xC0 or 0xE0, and byte
					// 4 is 0xC1 or 0xE1. Leading bytes are dropped one at a time until both
					// headers line up or fewer than 8 bytes remain.
					while (this.buffer.Count >= 8)
					{
						header = (this.buffer[0] == 0xC0) || (this.buffer[0] == 0xE0);
						if (!header)
						{
							this.buffer.RemoveAt(0);
							continue;
						}

						header = (this.buffer[4] == 0xC1) || (this.buffer[4] == 0xE1);
						if (header)
						{
							found = true;
							break;
						}

						this.buffer.RemoveAt(0);
					}

					if (found)
					{
						// The E headers set the key flags, and bytes 1-3 and 5-7 give the raw
						// counts scaled by 0.00284. The package reaches ProgressChanged through
						// the worker's synchronization context.
						Package package = new Package();
						package.key0 = this.buffer[0] == 0xE0;
						package.key1 = this.buffer[4] == 0xE1;
						package.value0 = this.ToInt(this.buffer, 1) * 0.00284f;
						package.value1 = this.ToInt(this.buffer, 5) * 0.00284f;
						//清除8个数据
						this.buffer.RemoveRange(0, 8);
						worker.ReportProgress(1, package);
					}
				}

				Thread.Sleep(1);
			}
		}

		private int ToInt(List<byte> src, int offset)
		{
			// The first byte's low six bits land at bits 14 to 19, sign-extended from its bit 5 by
			// the arithmetic right shift. The second byte is shifted left 7 and the third is ORed
			// in. For 0x01, 0x00, 0x05 this gives 0x4000 | 5 = 16389, about 46.54 after scaling. A
			// first byte of 0x20 gives -524288.
			return (src[offset] << 26 >> 12)
				| (src[offset + 1] << 7)
				| (src[offset + 2]);
		}

		private void bgwPickPackage_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			switch (e.ProgressPercentage)
			{
			case 0:
				break;
			case 1:
				Package package = e.UserState as Package;
				// A pending zero request takes this frame's raw value as the new offset and then
				// clears itself, so the channel receives 0 for this frame.
				if (Package.zeroRequested0)
				{
					Package.zero0 = package.value0;
					Package.zeroRequested0 = false;
				}
				if (Package.zeroRequested1)
				{
					Package.zero1 = package.value1;
					Package.zeroRequested1 = false;
				}

				this.channel1.Submit(package.key0, package.value0 - Package.zero0);
				this.channel2.Submit(package.key1, package.value1 - Package.zero1);
				break;
			}
		}

		//仪器功能部件表
		public List<ICtrl> OnCtrls
		{
			get
			{
				return this.onCtrls;
			}
			protected set
			{
				this.onCtrls = value;
			}
		}

		public List<ICtrl> OffCtrls
		{
			get
			{
				return this.offCtrls;
			}
			protected set
			{
				this.offCtrls = value;
			}
		}

		//软件中订阅的事件
		public event WriteLogHandler OnWriteLog
		{
			[MethodImpl(MethodImplOptions.Synchronized)]add
			{
				this.writeLog += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]remove
			{
				this.writeLog -= value;
			}
		}

	}
}
