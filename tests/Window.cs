/*
 * Hosts a TallaRo form on the test thread and waits for its embedded browser to load a document.
 * Private fields and methods are reached through reflection. A handler that opens a modal dialog
 * blocks until the dialog closes, so Answer uses a Forms timer, run by the dialog's own message
 * loop, to find and answer it. Parallel runs are off because every test shares init.xml and the
 * clipboard.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TallaRoTests
{
	// 起動した TallaRo: private な部品をプログラムと同じように呼ぶ
	public sealed class Window : IDisposable
	{
		/// <summary>
		/// Sits beside the entry assembly, where the form is expected to read and write it.
		/// </summary>
		public static readonly string InitXml = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "/init.xml";
		public readonly TallaRo.TallaRo Form;

		// bShow: false なら表示せず、列はコンストラクタが作った並びのまま
		public Window(bool bShow = true)
		{
			Form = new TallaRo.TallaRo();
			if (bShow)
			{
				Form.Show();
			}
			// Waits at most about three seconds. If no document arrives, it carries on anyway.
			Pump(() => null != Get<WebBrowser>("m_xGoogleMap").Document);
		}

		public T Get<T>(string sName)
		{
			return (T)Field(Form, sName);
		}

		public static object Field(object o, string sName)
		{
			return o.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);
		}

		public object Call(string sName, params object[] args)
		{
			return Form.GetType().GetMethod(sName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(Form, args);
		}

		// メニューやボタンのイベント
		public void Click(string sHandler)
		{
			Call(sHandler, this, EventArgs.Empty);
		}

		// sHandler が開いたダイアログに answer で答える
		public void Answer(string sHandler, Action<Form> answer)
		{
			// A Forms timer ticks on this thread inside the modal loop, so it fires while Click is
			// blocked.
			System.Windows.Forms.Timer xTimer = new System.Windows.Forms.Timer();
			xTimer.Interval = 50;
			xTimer.Tick += delegate
			{
				Form xDialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != Form && f.Visible);
				if (null != xDialog)
				{
					// Stopping first makes sure the dialog is answered only once.
					xTimer.Stop();
					answer(xDialog);
				}
			};
			xTimer.Start();
			Click(sHandler);
			xTimer.Dispose();
		}

		public static void Pump(Func<bool> done)
		{
			// At most 300 rounds of 10 ms, about three seconds. It returns silently on timeout and
			// leaves the caller's asserts to fail.
			for (int i = 0; 300 > i && !done(); ++i)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		public void Dispose()
		{
			// Skips Close when the form is already disposed, for example after the exit handler
			// has run.
			if (!Form.IsDisposed)
			{
				Form.Close();
			}
		}
	}
}
