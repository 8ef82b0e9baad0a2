// Stand-in for the browser engine of Mono's WebBrowser together with TallaRo's map page
// (http://mapviewer.example/map/index.html, a Google Maps page): not WebKit, not Google Maps.
// Mono loads it as the assembly mono-webkit when MONO_BROWSER_ENGINE=webkit. It keeps the
// page's state (markers, centre, zoom, icon, last query), runs the page's functions that
// TallaRo calls through InvokeScript, calls window.external (the WebBrowser's
// ObjectForScripting) as the page does, and draws a plain view that takes the mouse.
// No tiles, no geocoding, no search results.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
#pragma warning disable 67
	public class WebBrowser : IWebBrowser, INavigation
	{
		// マーカー
		class Marker
		{
			public string m_sID;
			public double m_fLat;
			public double m_fLng;
			public string m_sTitle = "";
		}

		Control m_xHost;		// TallaRo の WebBrowser
		Control m_xView;		// 地図の表示
		string m_sUrl;
		List<Marker> m_xMarkers = new List<Marker>();
		double m_fLat = 35.68017;
		double m_fLng = 139.76636;
		int m_nZoom = 12;
		int m_nIcon;
		string m_sQuery = "";
		Marker m_xDrag;
		Point m_xDown;

		public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseUp;
		public event EventHandler Focus;
		public event CreateNewWindowEventHandler CreateNewWindow;
		public event AlertEventHandler Alert;
		public event LoadStartedEventHandler LoadStarted;
		public event LoadCommitedEventHandler LoadCommited;
		public event ProgressChangedEventHandler ProgressChanged;
		public event LoadFinishedEventHandler LoadFinished;
		public event StatusChangedEventHandler StatusChanged;
		public event SecurityChangedEventHandler SecurityChanged;
		public event ContextMenuEventHandler ContextMenuShown;
		public event NavigationRequestedEventHandler NavigationRequested;

		public bool Initialized { get { return null != m_xHost; } }
		/// <summary>
		/// No window object is offered, so callers get null where a real engine gives the page's
		/// window.
		/// </summary>
		public IWindow Window { get { return null; } }
		/// <summary>
		/// The document exists only once a URL has been loaded and answers only InvokeScript and
		/// Url; every other member returns null or a zero value, unlike a real page's DOM.
		/// </summary>
		public IDocument Document { get { return null == m_sUrl ? null : (IDocument)new PageDocument(this).GetTransparentProxy(); } }
		public bool Offline { get; set; }
		public INavigation Navigation { get { return this; } }

		//------------------------------------------------
		// WebBrowser のハンドルに地図の表示を作る
		//------------------------------------------------
		public bool Load(IntPtr handle, int width, int height)
		{
			m_xHost = Control.FromHandle(handle);
			m_xView = new Control();
			m_xView.Dock = DockStyle.Fill;
			m_xView.BackColor = Color.Honeydew;
			m_xView.Paint += View_Paint;
			m_xView.MouseDown += View_MouseDown;
			m_xView.MouseMove += View_MouseMove;
			m_xView.MouseUp += View_MouseUp;
			m_xHost.Controls.Add(m_xView);
			return true;
		}

		public void Shutdown() { }
		public void FocusIn(FocusOption focus) { }
		public void FocusOut() { }
		public void Activate() { }
		public void Deactivate() { }
		public void Resize(int width, int height) { }
		/// <summary>
		/// Render and ExecuteScript ignore their input, where a real engine would display the given
		/// HTML or run the script.
		/// </summary>
		public void Render(byte[] data) { }
		public void Render(string html) { }
		public void Render(string html, string uri, string contentType) { }
		public void ExecuteScript(string script) { }

		/// <summary>
		/// There is no history: going back or forward always fails and the count is always zero.
		/// </summary>
		public bool CanGoBack { get { return false; } }
		public bool CanGoForward { get { return false; } }
		public int HistoryCount { get { return 0; } }
		public bool Back() { return false; }
		public bool Forward() { return false; }
		public void Home() { }
		public void Stop() { }
		public void Go(int index) { }
		public void Go(int index, bool relative) { }
		public void Go(string url, LoadFlags flags) { Go(url); }

		//------------------------------------------------
		// ページの読込: 今のメッセージの後で読込完了とし、ページの onload を行う
		//------------------------------------------------
		public void Go(string url)
		{
			// Nothing is fetched from the network, unlike a real engine, so any URL counts as
			// loaded and the same map view is shown for it.
			m_xHost.BeginInvoke((MethodInvoker)delegate
			{
				Loaded(url);
				External("External_Loaded");
			});
		}

		// Mono の WebBrowser は Enabled が変わるたび (モーダルダイアログ) に Reload を呼ぶ:
		// ページはそのままで、読込完了をすぐに知らせる
		public void Reload()
		{
			Reload(ReloadOption.None);
		}

		public void Reload(ReloadOption option)
		{
			if (null != m_sUrl)
			{
				Loaded(m_sUrl);
			}
		}

		void Loaded(string url)
		{
			m_sUrl = url;
			if (null != LoadStarted) LoadStarted(this, new LoadStartedEventArgs(url, ""));
			if (null != LoadCommited) LoadCommited(this, new LoadCommitedEventArgs(url));
			if (null != LoadFinished) LoadFinished(this, new LoadFinishedEventArgs(url));
		}

		//------------------------------------------------
		// window.external の呼び出し
		//------------------------------------------------
		void External(string sName, params string[] args)
		{
			object xExternal = ((System.Windows.Forms.WebBrowser)m_xHost).ObjectForScripting;
			if (null != xExternal)
			{
				xExternal.GetType().GetMethod(sName).Invoke(xExternal, args);
			}
		}

		//------------------------------------------------
		// ページの関数: eval ('Name("a","b")');
		//------------------------------------------------
		string Run(string sScript)
		{
			// InvokeScript does not run JavaScript here: it only cuts the function name and the
			// quoted arguments out of a fixed eval wrapper, and a name that does not match any
			// case below is silently ignored and returns null.
			string sCall = sScript.Substring(7, sScript.Length - 11);
			string sName = sCall.Substring(0, sCall.IndexOf('('));
			string sArgs = sCall.Substring(sName.Length + 1);
			string[] a = 2 > sArgs.Length ? new string[0] : sArgs.Substring(1, sArgs.Length - 2).Split(new string[] { "\",\"" }, StringSplitOptions.None);
			Marker xMarker = 0 < a.Length ? m_xMarkers.Find(m => m.m_sID == a[0]) : null;
			switch (sName)
			{
				case "GenerateMarker":
					xMarker = new Marker();
					xMarker.m_sID = a[0];
					xMarker.m_fLat = Number(a[1]);
					xMarker.m_fLng = Number(a[2]);
					xMarker.m_sTitle = Rest(a, 3);
					m_xMarkers.Add(xMarker);
					break;
				case "ClearMarker":
					m_xMarkers.Clear();
					break;
				case "SetTitleString":
					if (null != xMarker) xMarker.m_sTitle = Rest(a, 1);
					break;
				case "CenterMove":
					if (null != xMarker) { m_fLat = xMarker.m_fLat; m_fLng = xMarker.m_fLng; }
					break;
				case "ExectuteLocalSearch":
					m_sQuery = Rest(a, 0);
					break;
				case "SetupDefoult":
					External("External_RestCenter", Text(m_fLng), Text(m_fLat), m_nZoom.ToString());
					break;
				case "MoveDefoult":
					m_fLat = Number(a[0]);
					m_fLng = Number(a[1]);
					m_nZoom = int.Parse(a[2]);
					break;
				case "SetIcon":
					m_nIcon = int.Parse(a[0]);
					break;
			}
			m_xView.Invalidate();
			return null;
		}

		// 区切り "," を含んだ最後の引数
		static string Rest(string[] a, int n)
		{
			return string.Join("\",\"", a, n, a.Length - n);
		}

		// スクリプトと同じく、数でなければ NaN
		static double Number(string s)
		{
			double f;
			return double.TryParse(s, out f) ? f : double.NaN;
		}

		static string Text(double f)
		{
			return f.ToString("F6");
		}

		//------------------------------------------------
		// 表示: 中心からズームで決まる一次の縮尺
		//------------------------------------------------
		double DegreePerPixel()
		{
			return 360.0 / (256 << m_nZoom);
		}

		Point ToPoint(Marker xMarker)
		{
			return new Point((int)(m_xView.Width / 2 + (xMarker.m_fLng - m_fLng) / DegreePerPixel()),
							 (int)(m_xView.Height / 2 - (xMarker.m_fLat - m_fLat) / DegreePerPixel()));
		}

		void SetPosition(Marker xMarker, Point pt)
		{
			xMarker.m_fLng = m_fLng + (pt.X - m_xView.Width / 2) * DegreePerPixel();
			xMarker.m_fLat = m_fLat - (pt.Y - m_xView.Height / 2) * DegreePerPixel();
		}

		Marker HitTest(Point pt)
		{
			return m_xMarkers.FindLast(m =>
			{
				Point xAt = ToPoint(m);
				return 6 >= Math.Abs(xAt.X - pt.X) && 6 >= Math.Abs(xAt.Y - pt.Y);
			});
		}

		void View_Paint(object sender, PaintEventArgs e)
		{
			e.Graphics.DrawString(string.Format("中心 {0}, {1}  ズーム {2}  アイコン {3}\n検索: {4}", Text(m_fLat), Text(m_fLng), m_nZoom, m_nIcon, m_sQuery),
								  m_xView.Font, Brushes.Black, 4, 4);
			foreach (Marker xMarker in m_xMarkers.FindAll(m => !double.IsNaN(m.m_fLat + m.m_fLng)))
			{
				Point pt = ToPoint(xMarker);
				e.Graphics.FillRectangle(Brushes.Red, pt.X - 4, pt.Y - 4, 9, 9);
				e.Graphics.DrawString(xMarker.m_sID + " " + xMarker.m_sTitle, m_xView.Font, Brushes.Black, pt.X + 6, pt.Y - 6);
			}
		}

		//------------------------------------------------
		// マウス: 左クリックで追加、ドラッグで移動、右クリックで削除
		//------------------------------------------------
		void View_MouseDown(object sender, MouseEventArgs e)
		{
			Marker xMarker = HitTest(e.Location);
			if (MouseButtons.Right == e.Button && null != xMarker)
			{
				m_xMarkers.Remove(xMarker);
				External("External_RemoveMarker", xMarker.m_sID);
			}
			else if (MouseButtons.Left == e.Button && null != xMarker)
			{
				m_xDrag = xMarker;
				m_xDown = e.Location;
			}
			else if (MouseButtons.Left == e.Button)
			{
				int nID = 1;
				foreach (Marker m in m_xMarkers)
				{
					int n;
					if (int.TryParse(m.m_sID, out n) && nID <= n) nID = n + 1;
				}
				xMarker = new Marker();
				xMarker.m_sID = nID.ToString();
				SetPosition(xMarker, e.Location);
				m_xMarkers.Add(xMarker);
				External("External_AddMarker", xMarker.m_sID, Text(xMarker.m_fLng), Text(xMarker.m_fLat));
			}
			m_xView.Invalidate();
		}

		void View_MouseMove(object sender, MouseEventArgs e)
		{
			if (null != m_xDrag)
			{
				SetPosition(m_xDrag, e.Location);
				m_xView.Invalidate();
			}
		}

		void View_MouseUp(object sender, MouseEventArgs e)
		{
			if (null != m_xDrag && m_xDown != e.Location)
			{
				External("External_MoveMarker", m_xDrag.m_sID, Text(m_xDrag.m_fLng), Text(m_xDrag.m_fLat));
			}
			m_xDrag = null;
		}

		//------------------------------------------------
		// ページの document: InvokeScript と Url のほかは既定値を返す
		//------------------------------------------------
		class PageDocument : RealProxy
		{
			WebBrowser m_xPage;

			public PageDocument(WebBrowser xPage) : base(typeof(IDocument))
			{
				m_xPage = xPage;
			}

			public override IMessage Invoke(IMessage msg)
			{
				IMethodCallMessage xCall = (IMethodCallMessage)msg;
				Type xType = ((System.Reflection.MethodInfo)xCall.MethodBase).ReturnType;
				object xRet = xType.IsValueType && typeof(void) != xType ? Activator.CreateInstance(xType) : null;
				if ("InvokeScript" == xCall.MethodName)
				{
					xRet = m_xPage.Run((string)xCall.Args[0]);
				}
				else if ("get_Url" == xCall.MethodName)
				{
					xRet = m_xPage.m_sUrl;
				}
				return new ReturnMessage(xRet, null, 0, xCall.LogicalCallContext, xCall);
			}
		}
	}
}
