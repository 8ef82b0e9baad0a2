/*
 * Dialog for option settings whose three properties read and write the form's data folder text,
 * POI loader folder text and silent check box directly, so a caller can fill the controls before
 * showing the form and read them back afterwards.
 */
using System;
using System.Windows.Forms;

namespace TallaRo
{
    /// <summary>
    /// オプション設定ダイアログを表すクラスです
    /// </summary>
    public partial class TallaRoOption : Form
    {
        /// <summary>
        /// データフォルダ
        /// </summary>
        public string DataPath
        {
            // The value is kept only in the text box, so setting the property fills the field the
            // user sees and getting it returns whatever the user typed there.
            get { return m_xDataPath.Text; }
            set { m_xDataPath.Text = value; }
        }

        /// <summary>
        /// POILoaderフォルダ
        /// </summary>
        public string POILoadr
        {
            get { return m_xPOILoader.Text; }
            set { m_xPOILoader.Text = value; }
        }

        /// <summary>
        /// サイレントモード
        /// </summary>
        public bool Silent
        {
            get { return m_xSilent.Checked; }
            set { m_xSilent.Checked = value; }
        }

        public TallaRoOption()
        {
            //フォームの呼び出し
            InitializeComponent();
        }
    }
}
