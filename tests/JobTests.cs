/*
 * Drives the TallaRo main form through Window and checks what it shows and what it persists. Each
 * test gets a fresh temp folder and starts with no init.xml. It opens the form, calls private
 * handlers by name, and answers any dialogs they raise. It then compares reflected fields, grid
 * rows and the init.xml file, which is read back with XmlSerializer. Every test shares the one
 * init.xml beside the entry assembly, so the tests rely on running one at a time.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;
using TallaRoData = TallaRo.TallaRo.TallaRoData;

namespace TallaRoTests
{
	public class JobTests : IDisposable
	{
		/// <summary>
		/// The CSV test writes its input and reads its output as Shift_JIS bytes, so the text
		/// compares equal only in that encoding.
		/// </summary>
		static readonly Encoding s_xSjis = Encoding.GetEncoding("Shift_JIS");
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets its own folder, removed
		/// again in Dispose.
		/// </summary>
		readonly string m_sDir = Path.Combine(Path.GetTempPath(), "tallaro-" + Guid.NewGuid().ToString("N"));

		public JobTests()
		{
			Directory.CreateDirectory(m_sDir);
			// The form then starts from its defaults and writes a new init.xml. File.Delete does
			// nothing if the file is absent.
			File.Delete(Window.InitXml);
		}

		public void Dispose()
		{
			Directory.Delete(m_sDir, true);
		}

		/// <summary>
		/// Reads back the settings the form last wrote, so a test can check what a handler stored.
		/// </summary>
		static TallaRoData Saved()
		{
			using (FileStream fs = File.OpenRead(Window.InitXml))
			{
				return (TallaRoData)new XmlSerializer(typeof(TallaRoData)).Deserialize(fs);
			}
		}

		/// <summary>
		/// Writes settings before a Window is built, so the form loads them at start.
		/// </summary>
		static void Save(TallaRoData xData)
		{
			using (FileStream fs = File.Create(Window.InitXml))
			{
				new XmlSerializer(typeof(TallaRoData)).Serialize(fs, xData);
			}
		}

		/// <summary>
		/// Flattens the table into strings for whole-array comparisons. An empty DBNull cell
		/// becomes "".
		/// </summary>
		static string[][] Rows(Window w)
		{
			return w.Get<DataTable>("m_xDT").Rows.Cast<DataRow>().Select(r => r.ItemArray.Select(o => o.ToString()).ToArray()).ToArray();
		}

		// 1: 起動。init.xml が無ければ書き、あれば読む
		[Fact]
		public void Start_WritesInitXmlWhenMissingAndReadsItWhenThere()
		{
			using (Window w = new Window())
			{
				// With no init.xml present, the form writes this value as its default m_fX.
				Assert.Equal(35.68017f, Saved().m_fX);
				// Once the form is shown, both copy button columns sit before the data columns.
				Assert.Equal(new[] { "copy", "copy", "ID", "経度", "緯度", "名前", "コメント" },
							 w.Get<DataGridView>("m_xDataGridView").Columns.Cast<DataGridViewColumn>().Select(c => c.Name));
				Assert.NotNull(w.Get<PictureBox>("m_xMapIcon").Image);
				Assert.NotNull(w.Form.Icon);
			}
			// The next start must read this file rather than the defaults.
			Save(new TallaRoData { m_sDataPath = m_sDir, m_fX = 36.5f, m_fY = 140.25f, m_nLevel = 9 });
			using (Window w = new Window())
			{
				TallaRoData xData = w.Get<TallaRoData>("m_xAppData");
				Assert.Equal(m_sDir, xData.m_sDataPath);
				Assert.Equal(36.5f, xData.m_fX);
				Assert.Equal(9, xData.m_nLevel);
			}
		}

		// 2, 3: CSV を開き、保存し、開き直す
		[Fact]
		public void Csv_OpensFourFieldLinesAndSavesTheSameRows()
		{
			string sPath = Path.Combine(m_sDir, "in.csv");
			// The first record has a quoted field holding a comma, doubled quotes and a CRLF.
			// "1,2,three" has three fields and a blank line follows; both are dropped. The spaces
			// around 139.8 are trimmed. IDs are numbered 1 and 2 in load order.
			File.WriteAllBytes(sPath, s_xSjis.GetBytes("139.7,35.6,東京駅,\"Addr 丸の内, \"\"一丁目\"\"\r\n二行目\"\r\n1,2,three\r\n\r\n 139.8 ,35.7,浅草寺,雷門\r\n"));
			using (Window w = new Window())
			{
				w.Call("LoadCsv", sPath);
				string[][] xRows = Rows(w);
				Assert.Equal(new[] { "1", "139.7", "35.6", "東京駅", "Addr 丸の内, \"一丁目\"\r\n二行目" }, xRows[0]);
				Assert.Equal(new[] { "2", "139.8", "35.7", "浅草寺", "雷門" }, xRows[1]);
				Assert.Equal(2, xRows.Length);
				// Loading stores the file's folder as the data path.
				Assert.Equal(m_sDir, Saved().m_sDataPath);

				// A leading space and a U+2212 minus sign. On saving, the field comes out quoted,
				// with an ASCII hyphen in its place.
				w.Get<DataTable>("m_xDT").Rows[1]["名前"] = " 浅草寺\u2212本堂";
				string sOut = Path.Combine(m_sDir, "out.csv");
				w.Call("SaveCsv", sOut);
				string sText = s_xSjis.GetString(File.ReadAllBytes(sOut));
				Assert.EndsWith("139.8,35.7,\" 浅草寺-本堂\",雷門\r\n", sText);
				// Saving stores only the file name, not the full path.
				Assert.Equal("out.csv", Saved().m_sDataFile);

				w.Call("LoadCsv", sOut);
				// Reloading yields the same rows, except that this name now carries the hyphen.
				xRows[1][3] = " 浅草寺-本堂";
				Assert.Equal(xRows, Rows(w));
			}
		}

		// 4, 9: クリップボードの履歴は六つまで、最新を選んでテキストボックスへ。終了でチェーンを離れる
		[Fact]
		public void Clipboard_KeepsTheLastSixAndPutsTheChosenOneInTheTextBox()
		{
			using (Window w = new Window())
			{
				ListView xList = w.Get<ListView>("m_xClipBoardLst");
				// Seven texts are copied, one at a time. Pump waits until each shows up in the
				// list, because clipboard notices arrive through the message loop.
				for (int i = 1; 7 >= i; ++i)
				{
					Clipboard.SetText("text" + i);
					Window.Pump(() => xList.Items.Cast<ListViewItem>().Any(x => "text" + i == x.Text));
				}
				// Only the last six are kept, so text1 has dropped off.
				Assert.Equal(new[] { "text2", "text3", "text4", "text5", "text6", "text7" }, xList.Items.Cast<ListViewItem>().Select(x => x.Text));
				Assert.Equal("text7", xList.SelectedItems[0].Text);
				Assert.Equal("text7", w.Get<TextBox>("m_xTextBox").Text);

				// Picking another entry replaces the text box contents with that entry.
				xList.Items[1].Selected = true;
				Assert.Equal("text3", w.Get<TextBox>("m_xTextBox").Text);

				w.Click("exitToolStripMenuItem_Click");
				Assert.True(w.Form.IsDisposed);
			}
		}

		// 5: 中心位置設定で地図の中心を保存する。地図は起動時に init.xml の中心へ動いている
		[Fact]
		public void Centre_StoresTheMapCentreItWasMovedToAtStart()
		{
			// The form moves the map to these values at start.
			Save(new TallaRoData { m_fX = 36.5f, m_fY = 140.25f, m_nLevel = 9 });
			using (Window w = new Window())
			{
				// Deleting the file shows whether answering No writes anything.
				File.Delete(Window.InitXml);
				w.Answer("getDefoultPointToolStripMenuItem_Click", f => f.DialogResult = DialogResult.No);
				Assert.False(File.Exists(Window.InitXml));
				// Yes stores the current centre, which still equals the values loaded at start.
				w.Answer("getDefoultPointToolStripMenuItem_Click", f => f.DialogResult = DialogResult.Yes);
				TallaRoData xData = Saved();
				Assert.Equal(36.5f, xData.m_fX);
				Assert.Equal(140.25f, xData.m_fY);
				Assert.Equal(9, xData.m_nLevel);
			}
		}

		// 6: POILoader は無ければメッセージ、あればサイレントモードで実行
		[Fact]
		public void PoiLoader_RunsSilentlyOrSaysItIsMissing()
		{
			using (Window w = new Window())
			{
				TallaRoData xData = w.Get<TallaRoData>("m_xAppData");
				string sMessage = null;
				// This folder holds no POILoader.exe, so the handler only reports it as missing.
				xData.m_sExePath = m_sDir;
				w.Answer("m_xPOILLoaderMenuItem_Click", f => { sMessage = (string)Window.Field(f, "msgbox_text"); f.DialogResult = DialogResult.OK; });
				Assert.Equal("POILoader.exeがインストールされていません", sMessage);

				// The folder of the TallaRo assembly must hold a POILoader.exe for the silent-mode
				// message to appear.
				xData.m_sExePath = Path.GetDirectoryName(typeof(TallaRo.TallaRo).Assembly.Location);
				xData.m_bSilent = true;
				w.Answer("m_xPOILLoaderMenuItem_Click", f => { sMessage = (string)Window.Field(f, "msgbox_text"); f.DialogResult = DialogResult.OK; });
				Assert.Equal("POILoaderをサイレントモードで実行します", sMessage);
			}
		}

		// 7: option の OK で三つの値を保存し、Cancel では保存しない
		[Fact]
		public void Option_OkStoresTheThreeValuesAndCancelNone()
		{
			using (Window w = new Window())
			{
				w.Answer("optionToolStripMenuItem_Click", f =>
				{
					TallaRo.TallaRoOption xOption = (TallaRo.TallaRoOption)f;
					// With no init.xml, the loader folder shown defaults to the folder that holds
					// init.xml.
					Assert.Equal(Path.GetDirectoryName(Window.InitXml), xOption.POILoadr);
					xOption.DataPath = m_sDir;
					xOption.POILoadr = "/opt/poi";
					xOption.Silent = true;
					xOption.DialogResult = DialogResult.OK;
				});
				// The second dialog is cancelled. The checks below still see the values from the
				// first.
				w.Answer("optionToolStripMenuItem_Click", f =>
				{
					((TallaRo.TallaRoOption)f).POILoadr = "/cancelled";
					f.DialogResult = DialogResult.Cancel;
				});
				TallaRoData xData = Saved();
				Assert.Equal(m_sDir, xData.m_sDataPath);
				Assert.Equal("/opt/poi", xData.m_sExePath);
				Assert.True(xData.m_bSilent);
			}
		}

		// 8: バージョン情報
		[Fact]
		public void Version_ShowsTheProductAndItsVersion()
		{
			using (Window w = new Window())
			{
				string[] sTexts = null;
				// Collects the text of every control on the version dialog, then closes it so the
				// handler returns.
				w.Answer("varsion_ToolStripMenuItem_Click", f => { sTexts = f.Controls.Cast<Control>().Select(c => c.Text).ToArray(); f.Close(); });
				Assert.Contains("TallaRo", sTexts);
				Assert.Contains("Version 1.0.0.0", sTexts);
			}
		}

		// 11: >> ボタンで名前とコメントへ (電話番号は Tel:、ほかは Data: を Addr の前へ)
		[Fact]
		public void CopyButtons_FillTheNameAndTheComment()
		{
			// 表示前は作ったままの並び (ID, 経度, 緯度, >>, 名前, >>, コメント): 名前の >> は 3 列目
			using (Window w = new Window(false))
			{
				w.Form.External_AddMarker("1", "139.7", "35.6");
				w.Get<TextBox>("m_xTextBox").Text = "東京駅";
				// Calls the click handler directly, with the cell event for column 3 of row 0.
				w.Call("m_xDataGridView_CellContentClick", w.Get<DataGridView>("m_xDataGridView"), new DataGridViewCellEventArgs(3, 0));
				Assert.Equal("東京駅", w.Get<DataTable>("m_xDT").Rows[0]["名前"]);
			}
			using (Window w = new Window())
			{
				w.Form.External_AddMarker("1", "139.7", "35.6");
				DataRow xRow = w.Get<DataTable>("m_xDT").Rows[0];
				TextBox xText = w.Get<TextBox>("m_xTextBox");
				DataGridView xGrid = w.Get<DataGridView>("m_xDataGridView");
				// Once the form is shown the columns have moved, so the copy buttons are found by
				// name. nCopy[0] fills the name and nCopy[1] the comment.
				int[] nCopy = xGrid.Columns.Cast<DataGridViewColumn>().Where(c => "copy" == c.Name).Select(c => c.Index).ToArray();
				Action<int> copy = n => w.Call("m_xDataGridView_CellContentClick", xGrid, new DataGridViewCellEventArgs(nCopy[n], 0));

				xText.Text = "東京駅";
				copy(0);
				Assert.Equal("東京駅", xRow["名前"]);

				xText.Text = "03-1234-5678";
				copy(1);
				// Text shaped like a phone number gets the Tel: prefix and is followed by " \r\n".
				Assert.Equal("Tel:03-1234-5678 \r\n", xRow["コメント"]);

				xRow["コメント"] = "Tel:1 \r\nAddr 丸の内";
				xText.Text = "駅";
				copy(1);
				// Other text becomes a Data: line. It goes after an existing Tel: line and before
				// the Addr line.
				Assert.Equal("Tel:1 \r\nData:駅 \r\nAddr 丸の内", xRow["コメント"]);

				xRow["コメント"] = "Addr 丸の内";
				copy(1);
				// With no Tel: line, the Data: line comes first.
				Assert.Equal("Data:駅 \r\nAddr 丸の内", xRow["コメント"]);
			}
		}

		// 12: 選択したアイコンがMapアイコンになる
		[Fact]
		public void IconSelect_TheChosenIconBecomesTheMapIcon()
		{
			using (Window w = new Window())
			{
				PictureBox xIcon = w.Get<PictureBox>("m_xMapIcon");
				System.Drawing.Image xBefore = xIcon.Image;
				// Choosing through the dialog's m_xButton3 replaces the image with a new instance.
				w.Answer("m_xIconSelect_Click", f => ((Button)f.Controls["m_xButton3"]).PerformClick());
				Assert.NotSame(xBefore, xIcon.Image);
			}
		}

		// 13: 地図からの呼び出し
		[Fact]
		public void MapCalls_AddMoveRemoveRowsFillGeoDataAndStoreTheCentre()
		{
			using (Window w = new Window())
			{
				w.Form.External_AddMarker("1", "139.7", "35.6");
				w.Form.External_AddMarker2("2", "139.8", "35.7", "浅草寺", "Addr 浅草");
				w.Form.External_MoveMarker("1", "139.75", "35.65");
				// This reply lies next to row 1's moved position and fills its comment. The next
				// one is 0.01 off row 2's latitude and leaves row 2 unchanged.
				w.Form.External_GeoData("35.6504", "139.7504", "1:Addr 丸の内");
				w.Form.External_GeoData("35.7100", "139.8000", "2:Addr 遠い");
				Assert.Equal(new[] { new[] { "1", "139.75", "35.65", "", "Addr 丸の内" }, new[] { "2", "139.8", "35.7", "浅草寺", "Addr 浅草" } }, Rows(w));

				w.Form.External_RemoveMarker("1");
				Assert.Equal("2", Rows(w).Single()[0]);

				// Arguments come as longitude, latitude, level. They are stored as m_fX = 35.5 and
				// m_fY = 139.5.
				w.Form.External_RestCenter("139.5", "35.5", "10");
				TallaRoData xData = Saved();
				Assert.Equal(35.5f, xData.m_fX);
				Assert.Equal(139.5f, xData.m_fY);
				Assert.Equal(10, xData.m_nLevel);
			}
		}
	}
}
