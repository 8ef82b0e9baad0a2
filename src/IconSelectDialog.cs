/*
 * Shows four image buttons whose bitmaps are loaded from embedded resources when the dialog is
 * built. Clicking one stores that button's image and a zero-based index, sets DialogResult to OK
 * and closes the dialog. Cancel closes with DialogResult.Cancel and leaves both values unchanged.
 * Callers should check DialogResult before reading xImage and ID.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.IO;

namespace TallaRo
{
    /// <summary>
    /// アイコン用ダイアログを表すクラスです
    /// </summary>
    public partial class IconSelectDialog : Form
    {
        /// <summary>
        /// Holds the chosen icon image and stays null until an icon button is clicked.
        /// </summary>
        private Image m_xImage;
        /// <summary>
        /// The default of 0 is also the first button's index, so ID alone cannot tell a cancel from
        /// a choice of the first icon.
        /// </summary>
        private int m_nID;

        /// <summary>
        /// 選択されたイメージ
        /// </summary>
        public Image xImage
        {
            // Returns the same Image object that the button displays.
            get { return m_xImage; }
        }

        /// <summary>
        /// 選択されたアイコンの番号
        /// </summary>
        public int ID
        {
            get { return m_nID; }
        }

        /// <summary>
        /// 候補の内の一つを選択します
        /// </summary>
        public IconSelectDialog()
        {
            //フォームの呼び出し
            InitializeComponent();

            //イメージ(Icon)ファイル取得
            Assembly myAssembly = Assembly.GetExecutingAssembly();

            //デフォルトマップ画像
            Stream strmImageMap = myAssembly.GetManifestResourceStream("TallaRo.bmp.defmapIcon.bmp");
            // Each resource name must match an embedded resource exactly, including its namespace
            // and folder prefix.
            Bitmap bmpMapImage = new Bitmap(strmImageMap);
            m_xButton1.Image = bmpMapImage;

            //デフォルト語録画像
            Stream strmImageChat01 = myAssembly.GetManifestResourceStream("TallaRo.bmp.IconSake.bmp");
            Bitmap bmpChat01Image = new Bitmap(strmImageChat01);
            m_xButton2.Image = bmpChat01Image;
            //デフォルト語録画像
            Stream strmImageChat02 = myAssembly.GetManifestResourceStream("TallaRo.bmp.IconSakana.bmp");
            Bitmap bmpChat02Image = new Bitmap(strmImageChat02);
            m_xButton3.Image = bmpChat02Image;
            //デフォルト語録画像
            Stream strmImageChat03 = myAssembly.GetManifestResourceStream("TallaRo.bmp.IconRindou.bmp");
            Bitmap bmpChat03Image = new Bitmap(strmImageChat03);
            m_xButton4.Image = bmpChat03Image;
        }

        #region ButtonHund

        /// <summary>
        /// キャンセルボタンを押すと作動します
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button2_Click(object sender, EventArgs e)
        {
            //フォームを閉じる
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// 各種ボタンがクリックされたらそれぞれ作動します
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_xButton1_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            m_xImage = m_xButton1.Image;
            // Indexes 0 to 3 follow the buttons from left to right, at x positions 12, 48, 84 and
            // 120.
            m_nID = 0;
            Close();
        }
        private void m_xButton2_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            m_xImage = m_xButton2.Image;
            m_nID = 1;
            Close();
        }
        private void m_xButton3_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            m_xImage = m_xButton3.Image;
            m_nID = 2;
            Close();
        }
        private void m_xButton4_Click(object sender, EventArgs e)
        {
            // Each handler sets the same OK result and differs only in which button's image and
            // index it stores.
            DialogResult = DialogResult.OK;
            m_xImage = m_xButton4.Image;
            m_nID = 3;
            Close();
        }

        #endregion
    }
}
