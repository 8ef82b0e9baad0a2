/*
 * Runs a Windows Forms window that pairs an embedded map page with an editable table of map points
 * and a small history of captured clipboard text. The page and the form talk both ways: the page
 * calls the public External_* methods through ObjectForScripting, and the form drives the page
 * with InvokeScript calls such as GenerateMarker, SetTitleString and CenterMove. Points live in
 * one DataTable that is bound to the grid, loaded from and saved to Shift_JIS CSV, and kept in
 * step with the page by marker ID. The form joins the Win32 clipboard viewer chain, so each
 * clipboard change lands in the history list and the text box, and the button columns in the grid
 * copy that text into a row. Settings such as paths, the default center and zoom are held in
 * TallaRoData and written to init.xml beside the executable after most changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace TallaRo
{
	/// <summary>
	/// メインフォームです。
	/// </summary>
	public class TallaRo : System.Windows.Forms.Form
	{
		// WndProc 用メッセージ
		const int WM_DRAWCLIPBOARD = 0x0308;
		/// <summary>
		/// Win32 clipboard viewer chain messages: WM_DRAWCLIPBOARD arrives on each clipboard
		/// change, WM_CHANGECBCHAIN when some window leaves the chain.
		/// </summary>
		const int WM_CHANGECBCHAIN = 0x030D;

		// ビューアー チェーンのハンドル
		IntPtr m_hNextHandle;

		[DllImport("User32")]
		private static extern IntPtr SetClipboardViewer(IntPtr hwnd);
		[DllImport("user32.dll")]
		private static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);
		[DllImport("User32")]
		private static extern bool ChangeClipboardChain(IntPtr hwnd, IntPtr hWndNext);
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.WebBrowser m_xGoogleMap;
		private System.Windows.Forms.SplitContainer splitContainer1;
		/// <summary>
		/// Single store of all points; the grid is bound to it, and row positions in the grid are
		/// used directly as row indexes here, which is why sorting is turned off in the
		/// constructor.
		/// </summary>
		private System.Data.DataTable m_xDT = new System.Data.DataTable();
		private System.Windows.Forms.SplitContainer splitContainer2;
		private System.Windows.Forms.DataGridView m_xDataGridView;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem savesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem バージョン情報ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openCSVToolStripMenuItem;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button m_xLocalSearchBtn;
		/// <summary>
		/// Clipboard history; SetClipboardString keeps it at no more than six entries, oldest
		/// first.
		/// </summary>
		private System.Windows.Forms.ListView m_xClipBoardLst;
		/// <summary>
		/// Working text used by the search button and the grid's copy buttons; it holds the last
		/// clipboard text, a picked history entry or whatever the user typed.
		/// </summary>
		private System.Windows.Forms.TextBox m_xTextBox;

		/// <summary>
		/// Current settings; replaced by loadconfig at startup and written back by saveconfig.
		/// </summary>
		TallaRoData		m_xAppData = new TallaRoData();
		private System.Windows.Forms.ToolStripMenuItem toolToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem getDefoultPointToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem optionToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem m_xPOILLoaderMenuItem;
		private System.Windows.Forms.Button m_xIconLoad;
		private System.Windows.Forms.PictureBox m_xMapIcon;
		private System.Windows.Forms.Button m_xIconSelect;
		private System.Windows.Forms.GroupBox groupBox1;

	
		/// <summary>
		/// Settings serialized with XmlSerializer, which needs the public fields and the
		/// parameterless constructor; m_fX, m_fY and m_nLevel are the default map center and zoom
		/// sent to the page by External_Loaded and replaced by External_RestCenter.
		/// </summary>
		public class TallaRoData
		{
			/// <summary>
			/// Null until a CSV is loaded or saved or the option dialog is confirmed; the file
			/// dialogs test m_sDataPath for null to choose between the remembered file and
			/// "data.csv".
			/// </summary>
			public string m_sDataPath;
			public string m_sDataFile;
			public string m_sExePath;
			public bool m_bSilent;
			public float m_fX = 35.68017f;
			public float m_fY = 139.76636f;
			public int m_nLevel = 12;

			public TallaRoData()
			{
				;
			}
			
		}

	
		protected override void Dispose( bool disposing )
		{

			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TallaRo));
			this.m_xGoogleMap = new System.Windows.Forms.WebBrowser();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_xMapIcon = new System.Windows.Forms.PictureBox();
			this.m_xIconLoad = new System.Windows.Forms.Button();
			this.m_xIconSelect = new System.Windows.Forms.Button();
			this.m_xTextBox = new System.Windows.Forms.TextBox();
			this.m_xClipBoardLst = new System.Windows.Forms.ListView();
			this.m_xLocalSearchBtn = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.splitContainer2 = new System.Windows.Forms.SplitContainer();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openCSVToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.savesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.getDefoultPointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_xPOILLoaderMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.optionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.バージョン情報ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.m_xDataGridView = new System.Windows.Forms.DataGridView();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_xMapIcon)).BeginInit();
			this.splitContainer2.Panel1.SuspendLayout();
			this.splitContainer2.Panel2.SuspendLayout();
			this.splitContainer2.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_xDataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// m_xGoogleMap
			// 
			this.m_xGoogleMap.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_xGoogleMap.Location = new System.Drawing.Point(0, 0);
			this.m_xGoogleMap.MinimumSize = new System.Drawing.Size(20, 20);
			this.m_xGoogleMap.Name = "m_xGoogleMap";
			this.m_xGoogleMap.Size = new System.Drawing.Size(857, 400);
			this.m_xGoogleMap.TabIndex = 0;
			this.m_xGoogleMap.Url = new System.Uri("http://mapviewer.example/map/index.html", System.UriKind.Absolute);
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 25);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel1.Controls.Add(this.groupBox1);
			this.splitContainer1.Panel1.Controls.Add(this.m_xTextBox);
			this.splitContainer1.Panel1.Controls.Add(this.m_xClipBoardLst);
			this.splitContainer1.Panel1.Controls.Add(this.m_xLocalSearchBtn);
			this.splitContainer1.Panel1.Controls.Add(this.label1);
			this.splitContainer1.Panel2.Controls.Add(this.m_xGoogleMap);
			this.splitContainer1.Size = new System.Drawing.Size(1010, 400);
			this.splitContainer1.SplitterDistance = 149;
			this.splitContainer1.TabIndex = 1;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.m_xMapIcon);
			this.groupBox1.Controls.Add(this.m_xIconLoad);
			this.groupBox1.Controls.Add(this.m_xIconSelect);
			this.groupBox1.Location = new System.Drawing.Point(8, 188);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(136, 58);
			this.groupBox1.TabIndex = 9;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Mapアイコン";
			// 
			// m_xMapIcon
			// 
			this.m_xMapIcon.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_xMapIcon.Location = new System.Drawing.Point(6, 18);
			this.m_xMapIcon.Name = "m_xMapIcon";
			this.m_xMapIcon.Size = new System.Drawing.Size(25, 25);
			this.m_xMapIcon.TabIndex = 5;
			this.m_xMapIcon.TabStop = false;
			// 
			// m_xIconLoad
			// 
			this.m_xIconLoad.Location = new System.Drawing.Point(85, 19);
			this.m_xIconLoad.Name = "m_xIconLoad";
			this.m_xIconLoad.Size = new System.Drawing.Size(48, 23);
			this.m_xIconLoad.TabIndex = 7;
			this.m_xIconLoad.Text = "読込";
			this.m_xIconLoad.UseVisualStyleBackColor = true;
			this.m_xIconLoad.Click += new System.EventHandler(this.m_xIconLoad_Click);
			// 
			// m_xIconSelect
			// 
			this.m_xIconSelect.Location = new System.Drawing.Point(36, 19);
			this.m_xIconSelect.Name = "m_xIconSelect";
			this.m_xIconSelect.Size = new System.Drawing.Size(46, 23);
			this.m_xIconSelect.TabIndex = 8;
			this.m_xIconSelect.Text = "選択";
			this.m_xIconSelect.UseVisualStyleBackColor = true;
			this.m_xIconSelect.Click += new System.EventHandler(this.m_xIconSelect_Click);
			// 
			// m_xTextBox
			// 
			this.m_xTextBox.Location = new System.Drawing.Point(5, 134);
			this.m_xTextBox.Name = "m_xTextBox";
			this.m_xTextBox.Size = new System.Drawing.Size(139, 19);
			this.m_xTextBox.TabIndex = 4;
			// 
			// m_xClipBoardLst
			// 
			this.m_xClipBoardLst.Location = new System.Drawing.Point(4, 26);
			this.m_xClipBoardLst.MultiSelect = false;
			this.m_xClipBoardLst.Name = "m_xClipBoardLst";
			this.m_xClipBoardLst.Size = new System.Drawing.Size(140, 102);
			this.m_xClipBoardLst.TabIndex = 3;
			this.m_xClipBoardLst.UseCompatibleStateImageBehavior = false;
			this.m_xClipBoardLst.View = System.Windows.Forms.View.List;
			this.m_xClipBoardLst.SelectedIndexChanged += new System.EventHandler(this.m_xClipBoardLst_SelectedIndexChanged);
			// 
			// m_xLocalSearchBtn
			// 
			this.m_xLocalSearchBtn.Location = new System.Drawing.Point(38, 159);
			this.m_xLocalSearchBtn.Name = "m_xLocalSearchBtn";
			this.m_xLocalSearchBtn.Size = new System.Drawing.Size(73, 23);
			this.m_xLocalSearchBtn.TabIndex = 2;
			this.m_xLocalSearchBtn.Text = "地図検索";
			this.m_xLocalSearchBtn.UseVisualStyleBackColor = true;
			this.m_xLocalSearchBtn.Click += new System.EventHandler(this.m_xLocalSearchBtn_Click);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(55, 12);
			this.label1.TabIndex = 1;
			this.label1.Text = "ClipBoard";
			// 
			// splitContainer2
			// 
			this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer2.Location = new System.Drawing.Point(0, 0);
			this.splitContainer2.Name = "splitContainer2";
			this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer2.Panel1
			// 
			this.splitContainer2.Panel1.Controls.Add(this.splitContainer1);
			this.splitContainer2.Panel1.Controls.Add(this.menuStrip1);
			// 
			// splitContainer2.Panel2
			// 
			this.splitContainer2.Panel2.Controls.Add(this.m_xDataGridView);
			this.splitContainer2.Size = new System.Drawing.Size(1010, 566);
			this.splitContainer2.SplitterDistance = 425;
			this.splitContainer2.TabIndex = 2;
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolToolStripMenuItem,
            this.helpToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(1010, 25);
			this.menuStrip1.TabIndex = 2;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openCSVToolStripMenuItem,
            this.savesToolStripMenuItem,
            this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(38, 21);
			this.fileToolStripMenuItem.Text = "File";
			// 
			// openCSVToolStripMenuItem
			// 
			this.openCSVToolStripMenuItem.Name = "openCSVToolStripMenuItem";
			this.openCSVToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
			this.openCSVToolStripMenuItem.Text = "Open CSV";
			this.openCSVToolStripMenuItem.Click += new System.EventHandler(this.openCSVToolStripMenuItem_Click);
			// 
			// savesToolStripMenuItem
			// 
			this.savesToolStripMenuItem.Name = "savesToolStripMenuItem";
			this.savesToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
			this.savesToolStripMenuItem.Text = "Save CSV";
			this.savesToolStripMenuItem.Click += new System.EventHandler(this.savesToolStripMenuItem_Click);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(130, 22);
			this.exitToolStripMenuItem.Text = "Exit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// toolToolStripMenuItem
			// 
			this.toolToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.getDefoultPointToolStripMenuItem,
            this.m_xPOILLoaderMenuItem,
            this.optionToolStripMenuItem});
			this.toolToolStripMenuItem.Name = "toolToolStripMenuItem";
			this.toolToolStripMenuItem.Size = new System.Drawing.Size(43, 21);
			this.toolToolStripMenuItem.Text = "Tool";
			// 
			// getDefoultPointToolStripMenuItem
			// 
			this.getDefoultPointToolStripMenuItem.Name = "getDefoultPointToolStripMenuItem";
			this.getDefoultPointToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.getDefoultPointToolStripMenuItem.Text = "中心位置設定";
			this.getDefoultPointToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.getDefoultPointToolStripMenuItem.Click += new System.EventHandler(this.getDefoultPointToolStripMenuItem_Click);
			// 
			// m_xPOILLoaderMenuItem
			// 
			this.m_xPOILLoaderMenuItem.Name = "m_xPOILLoaderMenuItem";
			this.m_xPOILLoaderMenuItem.Size = new System.Drawing.Size(160, 22);
			this.m_xPOILLoaderMenuItem.Text = "POILLoader実行";
			this.m_xPOILLoaderMenuItem.Click += new System.EventHandler(this.m_xPOILLoaderMenuItem_Click);
			// 
			// optionToolStripMenuItem
			// 
			this.optionToolStripMenuItem.Name = "optionToolStripMenuItem";
			this.optionToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.optionToolStripMenuItem.Text = "option";
			this.optionToolStripMenuItem.Click += new System.EventHandler(this.optionToolStripMenuItem_Click);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.バージョン情報ToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 21);
			this.helpToolStripMenuItem.Text = "Help";
			// 
			// バージョン情報ToolStripMenuItem
			// 
			this.バージョン情報ToolStripMenuItem.Name = "バージョン情報ToolStripMenuItem";
			this.バージョン情報ToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
			this.バージョン情報ToolStripMenuItem.Text = "バージョン情報";
			this.バージョン情報ToolStripMenuItem.Click += new System.EventHandler(this.varsion_ToolStripMenuItem_Click);
			// 
			// m_xDataGridView
			// 
			this.m_xDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.m_xDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_xDataGridView.Location = new System.Drawing.Point(0, 0);
			this.m_xDataGridView.Name = "m_xDataGridView";
			this.m_xDataGridView.RowTemplate.Height = 21;
			this.m_xDataGridView.Size = new System.Drawing.Size(1010, 137);
			this.m_xDataGridView.TabIndex = 0;
			this.m_xDataGridView.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_xDataGridView_CellDoubleClick);
			this.m_xDataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_xDataGridView_CellEndEdit);
			this.m_xDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.m_xDataGridView_CellContentClick);
			// 
			// TallaRo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1010, 566);
			this.Controls.Add(this.splitContainer2);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "TallaRo";
			this.Text = "└|∵|┐-{ TallaRo )";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TallaRo_FormClosing);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.PerformLayout();
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_xMapIcon)).EndInit();
			this.splitContainer2.Panel1.ResumeLayout(false);
			this.splitContainer2.Panel1.PerformLayout();
			this.splitContainer2.Panel2.ResumeLayout(false);
			this.splitContainer2.ResumeLayout(false);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_xDataGridView)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		//---------------------------------------------------------------
		// コンフィグセーブ
		//---------------------------------------------------------------
		public void saveconfig()
		{
			// Writes m_xAppData to init.xml in the folder of the entry executable; FileMode.Create
			// overwrites any old file, and every error is swallowed, so a failed write leaves no
			// trace.
			System.Reflection.Assembly thisExe = System.Reflection.Assembly.GetEntryAssembly();
			string sFilePath = System.IO.Path.GetDirectoryName(thisExe.Location) + "/init.xml";

			try{
				System.IO.FileStream writer = new System.IO.FileStream(sFilePath, System.IO.FileMode.Create);
				System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(TallaRoData));
				serializer.Serialize(writer, m_xAppData);
				writer.Close();
			}catch{
				;
			}
		}
		//---------------------------------------------------------------
		// コンフィグロード
		//---------------------------------------------------------------
		public void loadconfig()
		{
			System.Reflection.Assembly thisExe = System.Reflection.Assembly.GetEntryAssembly();
			string sFilePath = System.IO.Path.GetDirectoryName(thisExe.Location) + "/init.xml";

			// If the file is missing or cannot be parsed, m_xAppData keeps its default values and
			// those defaults are written out, so the next start finds a readable file.
			try{
				System.IO.FileStream fs = new System.IO.FileStream(sFilePath, System.IO.FileMode.Open);
				System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(TallaRoData));
				System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
				// DTDs are refused and no resolver is set, so the reader fetches no outside
				// entities while reading the settings file.
				settings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				System.Xml.XmlReader reader = System.Xml.XmlReader.Create(fs, settings);
				m_xAppData = (TallaRoData)serializer.Deserialize(reader);
				fs.Close();
			}catch{
				saveconfig();
			}
		}


		//---------------------------------------------------------------
		// 初期化
		//---------------------------------------------------------------
		public TallaRo()
		{
			// Controls must exist before anything below touches them; loadconfig only sets
			// m_xAppData.
			InitializeComponent();
			loadconfig();

			// Lets script in the page call the public External_* methods of this form.
			m_xGoogleMap.ObjectForScripting = this;

			m_xDT.Columns.Add("ID", typeof(String));
			m_xDT.Columns.Add("経度", typeof(String));
			m_xDT.Columns.Add("緯度", typeof(String));
			m_xDT.Columns.Add("名前", typeof(String));
			m_xDT.Columns.Add("コメント", typeof(String));

			// Binding makes the grid create one column per DataTable column, so indexes 0 to 4
			// below are ID, 経度, 緯度, 名前 and コメント, in that order.
			m_xDataGridView.DataSource = m_xDT;
			m_xDataGridView.Columns[0].Width = 20;
			m_xDataGridView.Columns[1].Width = 100;
			m_xDataGridView.Columns[2].Width = 100;
			m_xDataGridView.Columns[3].Width = 150;

			// ID and both coordinates are set only by code or the page, never typed in the grid.
			m_xDataGridView.Columns[0].ReadOnly = true;
			m_xDataGridView.Columns[1].ReadOnly = true;
			m_xDataGridView.Columns[2].ReadOnly = true;
			m_xDataGridView.AllowUserToAddRows = false;

			m_xDataGridView.Columns[0].MinimumWidth = 20;
			m_xDataGridView.Columns[1].MinimumWidth = 80;
			m_xDataGridView.Columns[2].MinimumWidth = 80;
			m_xDataGridView.Columns[3].MinimumWidth = 100;
			m_xDataGridView.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

			m_xGoogleMap.Focus();

			//ボタンのイメージを作ります。
			DataGridViewButtonColumn column = new DataGridViewButtonColumn();
			// Two button columns, both named "copy", are inserted: the first at index 3 puts it
			// before 名前, and after that insert 名前 moves to 4 and コメント to 5, so the second insert
			// at 5 puts it before コメント; CellContentClick tells them apart by position.
			column.Name = "copy";
			column.UseColumnTextForButtonValue = true;
			column.Text = ">>";
			column.Resizable = DataGridViewTriState.False;
			column.Width = 40;
			//表にボタンの列を挿入
			m_xDataGridView.Columns.Insert(3, column);
			
			DataGridViewButtonColumn column2 = new DataGridViewButtonColumn();
			column2.Name = "copy";
			column2.UseColumnTextForButtonValue = true;
			column2.Text = ">>";
			column2.Resizable = DataGridViewTriState.False;
			column2.Width = 40;
			//表にボタンの列を挿入
			m_xDataGridView.Columns.Insert(5, column2);

			m_xClipBoardLst.Activation =  ItemActivation.OneClick;
			m_xClipBoardLst.MultiSelect = false;
			 // Joins the clipboard viewer chain; reading Handle makes the window handle exist, and
			 // the returned handle is the window that must get forwarded chain messages.
			 m_hNextHandle = SetClipboardViewer(this.Handle);
			
			//Iconロード
			System.Reflection.Assembly myAssembly = System.Reflection.Assembly.GetExecutingAssembly();
			// Default map icon, read from the resource embedded in this assembly.
			System.IO.Stream myStream = myAssembly.GetManifestResourceStream("TallaRo.bmp.defmapIcon.bmp");
			m_xMapIcon.Image = new System.Drawing.Bitmap(myStream);
			
			//ソート禁止
			foreach (DataGridViewColumn column3 in m_xDataGridView.Columns)
			{
				// With sorting a grid row index would no longer match the DataTable row index that
				// the click and edit handlers use.
				column3.SortMode = DataGridViewColumnSortMode.NotSortable;
			}
		}



		//------------------------------------------------
		// Google Map外部関数呼び出しマーカー追加
		//------------------------------------------------
		public void External_AddMarker(string sName, string sX, string sY)
		{
			// Called from the page when a marker is placed; sX goes to 経度 and sY to 緯度, and name
			// and comment start empty.
			DataRow dr = m_xDT.NewRow();
			dr["ID"] = sName;
			dr["経度"] = sX;
			dr["緯度"] = sY;
			dr["名前"] = "";
			dr["コメント"] = "";
			m_xDT.Rows.Add(dr);
		}


		//------------------------------------------------
		// Google Map外部関数呼び出しマーカー追加２
		//------------------------------------------------
		public void External_AddMarker2(string sName, string sX, string sY, string sTitle, string sData)
		{
			DataRow dr = m_xDT.NewRow();
			dr["ID"] = sName;
			dr["経度"] = sX;
			dr["緯度"] = sY;
			dr["名前"] = sTitle;
			dr["コメント"] = sData;
			m_xDT.Rows.Add(dr);
		}

		//------------------------------------------------
		// Google Map外部関数呼び出しマーカー移動
		//------------------------------------------------
		public void External_MoveMarker(string sID, string sX, string sY)
		{
			string expr;
			// The ID text is put inside a DataTable filter expression, so each single quote is
			// doubled to stay inside the literal, and null becomes an empty string; for example ID
			// 7 gives convert(ID, 'System.String') = '7'.
			expr = "convert(ID, 'System.String') = '" + (sID ?? "").Replace("'", "''") + "'";
			DataRow[] foundRow = m_xDT.Select(expr);
			// Only the first matching row is updated; an unknown ID changes nothing.
			if( 0 < foundRow.Length )
			{
				foundRow[0]["経度"] = sX;
				foundRow[0]["緯度"] = sY;
			}
			m_xGoogleMap.Focus();
			// Scrolls the grid to its last row, whichever marker moved.
			m_xDataGridView.FirstDisplayedScrollingRowIndex = m_xDT.Rows.Count - 1;
		}

		//------------------------------------------------
		// Google Map外部関数呼び出しマーカー削除
		//------------------------------------------------
		public void External_RemoveMarker(string sID)
		{
			string expr;
			// Same quoting as External_MoveMarker; on a row added at run time Delete drops it from
			// the table, and the bound grid loses it too.
			expr = "convert(ID, 'System.String') = '" + (sID ?? "").Replace("'", "''") + "'";
			DataRow[] foundRow  = m_xDT.Select(expr);
			if( 0 < foundRow.Length )
			{
				foundRow[0].Delete();
			}
		}

		//------------------------------------------------
		// Google Map外部関数呼び出し地理情報
		//------------------------------------------------
		public void External_GeoData(string sX, string sY, string sEscapeGeoData)
		{
			//引数判定
			float fLngEditor;
			float fLatEditor;
			// Note the pairing: sX is compared with the 緯度 column and sY with 経度; float.Parse
			// throws FormatException on text that is not a number, here and for each stored cell
			// below.
			fLatEditor = float.Parse(sX);
			fLngEditor = float.Parse(sY);

			//一致するデータを得る
			string sLng;
			string sLat;
			float fLng;
			float fLat;
			// The first row whose coordinates both differ by less than 0.001 gets the text, and
			// the loop stops; for example sX "35.6805" against a 緯度 of "35.6802" differs by 0.0003
			// and counts as a match.
			foreach( DataRow dr in m_xDT.Rows )
			{
				sLng  = dr["経度"].ToString();
				sLat = dr["緯度"].ToString();
				fLat = float.Parse(sLat);
				fLng = float.Parse(sLng);
				//0.001度未満の位置にあれば
				if(0.001 > System.Math.Abs(fLatEditor-fLat) && 0.001 > System.Math.Abs(fLngEditor-fLng))
				{
					// The first two characters of the page's text are dropped before it is stored
					// as the comment.
					dr["コメント"] = sEscapeGeoData.Substring(2);
					break;
				}
			}
		}


		//------------------------------------------------
		// グリッド編集完了
		//------------------------------------------------
		private void m_xDataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			// Runs after an edit in any column and always sends the row's current 名前 to the page;
			// rows whose ID is not an integer are left alone on the page.
			string sID = m_xDT.Rows[e.RowIndex]["ID"].ToString();
			string sTitle = m_xDT.Rows[e.RowIndex]["名前"].ToString();

			int num = 0;
			if (int.TryParse(sID, out num))
			{
				m_xGoogleMap.Document.InvokeScript("SetTitleString", new String[] { num.ToString(), sTitle });
			}
		}

		//------------------------------------------------
		// CSVセーブ
		//------------------------------------------------
		private void SaveCsv(String sPath)
		{
			//ファイル書き込み
			System.Text.Encoding sjisEnc = System.Text.Encoding.GetEncoding("Shift_JIS");
			// Shift_JIS matches the encoding LoadCsv reads with, so files round-trip.
			System.IO.StreamWriter writer = new System.IO.StreamWriter(sPath, false, sjisEnc );
			
			if(writer != null)
			{
				int nColum;
				String sOut;

				//ロケーションデータ
				foreach( DataRow dr in m_xDT.Rows )
				{
					// Writes DataTable columns 1 to 4 (経度, 緯度, 名前, コメント) and skips ID, giving the
					// four fields per line that LoadCsv expects; IDs are renumbered on load.
					for( nColum = 1; 5 > nColum; ++nColum)
					{
						// A field is quoted when it holds a quote, comma or line break or starts
						// or ends with a space or tab, and inner quotes are doubled; for example
						// say "hi", x becomes "say ""hi"", x".
						sOut = dr[nColum].ToString();

						// 文字列中に特別な文字があるかどうか。
						if (sOut.IndexOf('"') > -1 ||
							sOut.IndexOf(',') > -1 ||
							sOut.IndexOf('\r') > -1 ||
							sOut.IndexOf('\n') > -1 ||
							sOut.StartsWith(" ") ||
							sOut.StartsWith("\t") ||
							sOut.EndsWith(" ") ||
							sOut.EndsWith("\t"))
						{
							//文字列中にある " を "" に置き換える必要がある。
							if (sOut.IndexOf('"') > -1)
							{
							    sOut = sOut.Replace("\"", "\"\"");
							}
							//" を追加
							sOut = "\"" + sOut + "\"";
						}

						// U+2212 minus signs become ASCII hyphens; this runs after the quoting
						// test, so it never changes whether a field is quoted.
						sOut = sOut.Replace(char.ConvertFromUtf32(0x2212), "-");
						writer.Write(sOut);
						// Separators go after columns 1 to 3 only, so no line ends with a comma.
						if( 4 > nColum )
						{
							writer.Write(',');
						}
					}
					writer.Write("\r\n");
				}
				writer.Close();

				// The saved location becomes the default for the next open or save dialog.
				m_xAppData.m_sDataPath = System.IO.Path.GetDirectoryName(sPath);
				m_xAppData.m_sDataFile = System.IO.Path.GetFileName(sPath);
				saveconfig();
			}

		}

		//------------------------------------------------
		// 現在のクリップボード文字列取得
		//------------------------------------------------
		private String GetClipboardString()
		{
			// Takes the text box rather than the system clipboard, so a history entry the user
			// picked or edited is what gets used.
			return m_xTextBox.Text;
		}

		//------------------------------------------------
		// クリップボード文字列取得
		//------------------------------------------------
		private void SetClipboardString(String sStr)
		{
			// Drops the oldest entry once there are six, so after the add there are never more
			// than six.
			if( 5 < m_xClipBoardLst.Items.Count)
			{
				m_xClipBoardLst.Items.RemoveAt(0);
			}

			ListViewItem Item = new ListViewItem(sStr);							//アイテム作成
			m_xClipBoardLst.Items.Add(Item);									//リストにアイテム追加
			// Selecting the new item also fires SelectedIndexChanged, which puts the same text in
			// the text box.
			Item.Selected = true;													//アイテムの状態を変更
			Item.EnsureVisible();													//対象のアイテムが表示されるようにスクロール
			Item.Focused = true;													//アイテムが選択されているように見せる。

			m_xTextBox.Text = sStr;
		}


		//------------------------------------------------
		// CSVロード
		//------------------------------------------------
		private void LoadCsv(String sPath)
		{
			// TextFieldParser handles quoted fields, including the doubled quotes and embedded
			// line breaks that SaveCsv writes.
			using (Microsoft.VisualBasic.FileIO.TextFieldParser parser =
				new Microsoft.VisualBasic.FileIO.TextFieldParser(
					sPath,
					System.Text.Encoding.GetEncoding("Shift_JIS")))
			{
				// Table and page markers are both cleared first, so a load always replaces the
				// current points rather than adding to them.
				m_xDT.Rows.Clear();
				m_xGoogleMap.Document.InvokeScript("ClearMarker", new String[] { " " });

				//区切り文字はコンマ
				parser.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
				parser.SetDelimiters(",");
				// IDs are given in file order from 1 and the same number is used for the page
				// marker, which later lookups match by ID.
				int ncnt = 1;
				//データを読み取る
				while (!parser.EndOfData)
				{
					//フィールドを読み込む
					string[] fields = parser.ReadFields();
					// Lines without exactly four fields are skipped and use up no ID.
					if(4 == fields.Length)
					{
						DataRow dr = m_xDT.NewRow();
						dr["ID"] = ncnt.ToString();
						dr["経度"] = fields[0];
						dr["緯度"] = fields[1];
						dr["名前"] = fields[2];
						dr["コメント"] = fields[3];
						m_xDT.Rows.Add(dr);

						// The page gets latitude before longitude: for the line
						// "139.7,35.6,Foo,Bar" the row holds 経度 139.7 and 緯度 35.6, and
						// GenerateMarker gets "1", "35.6", "139.7", "Foo".
						m_xGoogleMap.Document.InvokeScript("GenerateMarker", new String[] { ncnt.ToString(), fields[1], fields[0], fields[2] });
						++ncnt;
					}
				}
				m_xDataGridView.DataSource = m_xDT;

				m_xAppData.m_sDataPath = System.IO.Path.GetDirectoryName(sPath);
				m_xAppData.m_sDataFile = System.IO.Path.GetFileName(sPath);
				saveconfig();
			}
		}


		//------------------------------------------------
		// 閉じるイベント
		//------------------------------------------------
		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Close();
		}

		//------------------------------------------------
		// セーブイベント
		//------------------------------------------------
		private void savesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SaveFileDialog ofd = new SaveFileDialog();
			//ファイル名ダイアログ作成
			if( null != m_xAppData.m_sDataPath)
			{
				// m_sDataPath is tested, not m_sDataFile, since both are set together by LoadCsv
				// and SaveCsv.
				ofd.FileName = m_xAppData.m_sDataFile;
			}
			else
			{
				ofd.FileName = "data.csv";
			}
			//デフォルトディレクト決定
			if( null != m_xAppData.m_sDataPath)
			{
				ofd.InitialDirectory = m_xAppData.m_sDataPath;
			}
			else
			{
				ofd.InitialDirectory = System.IO.Directory.GetCurrentDirectory();
			}
			ofd.DefaultExt = ".csv";
			ofd.Filter = "csv (.csv)|*.csv";

			System.Windows.Forms.DialogResult result = ofd.ShowDialog();
			if(result == System.Windows.Forms.DialogResult.OK)
			{
				SaveCsv(ofd.FileName);
				// The current map icon is saved beside the CSV with the same base name:
				// C:\d\pts.csv gives C:\d/pts.bmp.
				if(null != m_xMapIcon.Image )
				{
					string path = System.IO.Path.GetDirectoryName(ofd.FileName);
					path = path + "/" + System.IO.Path.GetFileNameWithoutExtension(ofd.FileName);
					path = path + ".bmp";
					m_xMapIcon.Image.Save(path, System.Drawing.Imaging.ImageFormat.Bmp);

				}
			}
		}


		//------------------------------------------------
		// バーション情報イベント
		//------------------------------------------------
		private void varsion_ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			TallaRoVersionDlg dlg = new TallaRoVersionDlg();
			dlg.ShowDialog();
		}


		//------------------------------------------------
		// クリップボードクリックイベント
		//------------------------------------------------
		private void Clipboard_Click(object sender, EventArgs e)
		{
			if(System.Windows.Forms.Clipboard.ContainsText())
			{
				System.Windows.Forms.Clipboard.GetText();
			}	
		}

		
		//------------------------------------------------
		//  WndProc
		//------------------------------------------------
		protected override void WndProc(ref System.Windows.Forms.Message msg)
		{
			switch (msg.Msg)
			{
				//　クリップボード変更メッセージ
				case WM_DRAWCLIPBOARD:
					// Reads the new clipboard content as text and adds it to the history before
					// the message is passed on.
					string str = (string)Clipboard.GetDataObject().GetData(DataFormats.Text);
					SetClipboardString(str);
					// Each viewer must forward the message so that windows later in the chain also
					// hear about the change.
					if (m_hNextHandle != IntPtr.Zero)
					{
						   SendMessage(m_hNextHandle, msg.Msg, msg.WParam, msg.LParam);
					}
					break;
				case WM_CHANGECBCHAIN:
					// WParam is the window leaving the chain and LParam the one after it; if our
					// own next window is leaving, we link to its successor, otherwise the notice
					// goes down the chain.
					if (msg.WParam == m_hNextHandle)
					{
						// 削除しようとしているビューアーが次のビューアーの場合は、取って代わる
						m_hNextHandle = msg.LParam;
					}
					else
					{
						// 次のビューアに通知
						SendMessage(m_hNextHandle, msg.Msg, msg.WParam, msg.LParam);
					}
					break;
				default:
					break;
			}
			// The base handler runs for every message, chain messages included.
			base.WndProc(ref msg);
		}


		//------------------------------------------------
		// 終了時クリップボードチェーン解除
		//------------------------------------------------
		private void TallaRo_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Takes this window out of the viewer chain and links the windows on both sides of it.
			ChangeClipboardChain(this.Handle, m_hNextHandle);
		}


		//------------------------------------------------
		// CSVオープン
		//------------------------------------------------
		private void openCSVToolStripMenuItem_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			//ファイル名ダイアログ作成
			if( null != m_xAppData.m_sDataPath)
			{
				ofd.FileName = m_xAppData.m_sDataFile;
			}
			else
			{
				ofd.FileName = "data.csv";
			}
			//デフォルトディレクト決定
			if( null != m_xAppData.m_sDataPath)
			{
				ofd.InitialDirectory = m_xAppData.m_sDataPath;
			}
			else
			{
				ofd.InitialDirectory = System.IO.Directory.GetCurrentDirectory();
			}
			ofd.DefaultExt = ".csv";
			ofd.Filter = "csv (.csv)|*.csv";

			System.Windows.Forms.DialogResult result = ofd.ShowDialog();
			if(result == System.Windows.Forms.DialogResult.OK)
			{
				LoadCsv(ofd.FileName);
			}
		}

		//------------------------------------------------
		// ローカルサーチ
		//------------------------------------------------
		private void m_xLocalSearchBtn_Click(object sender, EventArgs e)
		{
				// Sends the current text box content to the page's search function.
				m_xGoogleMap.Document.InvokeScript("ExectuteLocalSearch", new String[] { GetClipboardString() });
		}


		//------------------------------------------------
		// ダブルクリック
		//------------------------------------------------
		private void m_xDataGridView_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			// Double-clicking a row header (column -1) or an ID or coordinate cell centers the map
			// on that row's marker; clicks on the column header row (row -1) are ignored.
			if( -1 == e.ColumnIndex || "ID" == m_xDataGridView.Columns[e.ColumnIndex].Name || "経度" == m_xDataGridView.Columns[e.ColumnIndex].Name || "緯度" == m_xDataGridView.Columns[e.ColumnIndex].Name)
			{
				if (-1 != e.RowIndex)
				{
					string sMarkerId = m_xDT.Rows[e.RowIndex]["ID"].ToString();
					m_xGoogleMap.Document.InvokeScript("CenterMove", new String[] { sMarkerId });
				}
			}
		}

		/// <summary>
		/// Handles the two "copy" button columns; Columns["copy"] finds the first one, at index 3,
		/// so that one fills 名前 and the one at index 5 falls to the else branch and adds to コメント.
		/// </summary>
		private void m_xDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			if (m_xDataGridView.Columns[e.ColumnIndex].Name == "copy")
			{
				if (m_xDataGridView.Columns["copy"].Index == e.ColumnIndex)
				{
					string strLocal;
					strLocal = GetClipboardString();
					DataRow dr = m_xDT.Rows[e.RowIndex];
					dr["名前"] = strLocal;

					// The new name is passed to the page only when the ID is an integer.
					string sMarkerId = dr["ID"].ToString();
					int num = 0;
					if (int.TryParse(sMarkerId, out num))
					{
						m_xGoogleMap.Document.InvokeScript("SetTitleString", new String[] { num.ToString(), strLocal });
					}
				}
				else
				{
					string strLocal;
					strLocal = GetClipboardString();
					
					DataRow dr = m_xDT.Rows[e.RowIndex];
					string strCrr;
					strCrr = dr["コメント"].ToString();

					// 正規表現の生成
					System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"\b[0-9]*-[0-9]*-[0-9]*\b",
																		System.Text.RegularExpressions.RegexOptions.IgnoreCase);
					// 正規表現で照合する文字列
					System.Text.RegularExpressions.MatchCollection MatchCollections = reg.Matches(strLocal);
					// 一致した文字列の数
					if (0 < MatchCollections.Count)
					{
						dr["コメント"] = "Tel:" + strLocal + " \r\n" + strCrr;
					}
					else
					{
						int nAddr;
						// Other text goes in as a Data: line just before an existing "Addr" part;
						// when the comment has no "Addr" or starts with it, the line goes at the
						// top.
						nAddr = strCrr.IndexOf("Addr", 0);
						if ((0 != nAddr) && (- 1 != nAddr))
						{
							string strLeft;
							string strRight;

							// For example, a comment of "Note Addr:X" has "Addr" at 5, so the
							// result is "Note Data:abc \r\nAddr:X".
							strLeft = strCrr.Substring(0, nAddr);
							strRight = strCrr.Substring(nAddr);
							dr["コメント"] = strLeft +   "Data:" + strLocal + " \r\n" + strRight;
						}
						else
						{
							dr["コメント"] = "Data:" + strLocal + " \r\n" + strCrr;
						}
					}
				}
			}
		}

		/// <summary>
		/// MultiSelect is off, so at most one item is selected; the picked history entry becomes
		/// the working text.
		/// </summary>
		private void m_xClipBoardLst_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (0 < m_xClipBoardLst.SelectedItems.Count)
			{
				string sText;
				sText = m_xClipBoardLst.SelectedItems[0].Text;
				m_xTextBox.Text = sText;
			}
		}

		//------------------------------------------------
		// Google Map外部関数呼び出し中心設定
		//------------------------------------------------
		public void External_RestCenter(string sY, string sX, string sLevel)
		{
			// Parameters come in the order sY, sX, sLevel; the values are stored and written to
			// init.xml at once, and int.Parse or float.Parse throws on text that is not a number.
			m_xAppData.m_fX = (float.Parse(sX));
			m_xAppData.m_fY = (float.Parse(sY));
			m_xAppData.m_nLevel = (int.Parse(sLevel));
			saveconfig();
		}


		/// <summary>
		/// Asks the page to run SetupDefoult after a yes/no prompt; the stored center changes only
		/// if External_RestCenter is then called.
		/// </summary>
		private void getDefoultPointToolStripMenuItem_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.DialogResult result =
				System.Windows.Forms.MessageBox.Show("現在の中心位置をデフォルトに設定します ",
						"検索中心設定",
						System.Windows.Forms.MessageBoxButtons.YesNo);
			if (result == System.Windows.Forms.DialogResult.Yes)
			{
				m_xGoogleMap.Document.InvokeScript("SetupDefoult", new String[] { "" });
			}
		}

		/// <summary>
		/// Both paths fall back to the executable's folder when not yet set; nothing is stored
		/// unless the dialog returns OK.
		/// </summary>
		private void optionToolStripMenuItem_Click(object sender, EventArgs e)
		{
			System.Reflection.Assembly thisExe = System.Reflection.Assembly.GetEntryAssembly();
			string sDefDataPath = System.IO.Path.GetDirectoryName(thisExe.Location);
			string sDefExePath = System.IO.Path.GetDirectoryName(thisExe.Location);

			string sDataPath =  m_xAppData.m_sDataPath;
			string sExePath = m_xAppData.m_sExePath;

			if (null == sDataPath)
			{
				sDataPath = sDefDataPath;
			}
			if (null == sExePath)
			{
				sExePath = sDefExePath;
			}

			TallaRoOption dlg = new TallaRoOption();
			dlg.DataPath = sDataPath;
			dlg.POILoadr = sExePath;
			dlg.Silent = m_xAppData.m_bSilent;

			System.Windows.Forms.DialogResult result = dlg.ShowDialog();
			if (result == System.Windows.Forms.DialogResult.OK)
			{
				m_xAppData.m_sDataPath = dlg.DataPath;
				m_xAppData.m_sExePath = dlg.POILoadr;
				m_xAppData.m_bSilent = dlg.Silent;
				saveconfig();
			}
		}

		//------------------------------------------------
		// Google Map外部関数呼び出し初期センター設定
		//------------------------------------------------
		public void External_Loaded()
		{
				// Sends the stored default center and zoom to the page's MoveDefoult, X first,
				// then Y, then the level.
				string strX;
				string strY;
				string strLevel ;

				strX = m_xAppData.m_fX.ToString();
				strY= m_xAppData.m_fY.ToString();
				strLevel = m_xAppData.m_nLevel.ToString();

				m_xGoogleMap.Document.InvokeScript("MoveDefoult", new String[] { strX, strY, strLevel });
		}

		private void m_xPOILLoaderMenuItem_Click(object sender, EventArgs e)
		{
			string strPath;
			// If m_sExePath is null the concatenation gives just "/PoiLoader.exe".
			strPath = m_xAppData.m_sExePath+"/PoiLoader.exe";
			if (System.IO.File.Exists(strPath))
			{
				// With m_bSilent set the program starts with the "/silent" argument; in both modes
				// a message box comes first.
				if (m_xAppData.m_bSilent)
				{
					System.Windows.Forms.MessageBox.Show("POILoaderをサイレントモードで実行します");
					System.Diagnostics.Process.Start(strPath, "/silent");
				}
				else
				{
					System.Windows.Forms.MessageBox.Show("POILoaderを実行します");
					System.Diagnostics.Process.Start(strPath);
				}
			}
			else
			{
				System.Windows.Forms.MessageBox.Show("POILoader.exeがインストールされていません");
			}
		}

		//------------------------------------------------
		// IconLoad
		//------------------------------------------------
		private void m_xIconLoad_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			//ファイル名ダイアログ作成
			ofd.FileName = "*.bmp";
			//デフォルトディレクト決定
			if (null != m_xAppData.m_sDataPath)
			{
				ofd.InitialDirectory = m_xAppData.m_sDataPath;
			}
			else
			{
				ofd.InitialDirectory = System.IO.Directory.GetCurrentDirectory();
			}
			ofd.DefaultExt = ".bmp";
			ofd.Filter = "bmp (.bmp)|*.bmp|JPG (.jpg)|*.jpg|すべてのファイル(*.*)|*.*;";

			System.Windows.Forms.DialogResult result = ofd.ShowDialog();
			if (result == System.Windows.Forms.DialogResult.OK)
			{
				if (null != ofd.FileName)
				{
					System.Drawing.Image oImage = System.Drawing.Image.FromFile(ofd.FileName);
					// Only images of at most 24 by 24 pixels are accepted, both sides checked;
					// larger ones are rejected with a message and the current icon stays.
					if (24 >= (oImage.Size.Width) && 24 >= (oImage.Size.Height))
					{
						m_xMapIcon.Image = oImage;
					}
					else
					{
						System.Windows.Forms.MessageBox.Show("24*24以下の画像を指定してください");
					}
				}
			}
	
		}


		//------------------------------------------------
		// アイコン選択
		//------------------------------------------------
		private void m_xIconSelect_Click(object sender, EventArgs e)
		{
			IconSelectDialog dlg = new IconSelectDialog();
			System.Windows.Forms.DialogResult result = dlg.ShowDialog();
			if (result == System.Windows.Forms.DialogResult.OK)
			{
				// The icon picked in the dialog is copied into a new Bitmap for the preview.
				m_xMapIcon.Image = new System.Drawing.Bitmap(dlg.xImage);
				int nVal;
				nVal = dlg.ID;
				// Only IDs 0 to 3 are sent to the page with SetIcon; any other value changes just
				// the local preview, which is still saved with the CSV.
				if (0 <= nVal && nVal < 4)
				{
					m_xGoogleMap.Document.InvokeScript("SetIcon", new String[] { nVal.ToString()});
				}
			}
		}



	}
}
