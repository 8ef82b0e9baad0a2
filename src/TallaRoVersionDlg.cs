using System;
using System.Windows.Forms;

namespace TallaRo
{
    /// <summary>
    /// バージョン情報ダイアログを表すクラスです
    /// </summary>
    public partial class TallaRoVersionDlg : Form
    {
        public TallaRoVersionDlg()
        {
            //フォームの呼び出し
            InitializeComponent();

            //製品名とバージョン
            m_xProduct.Text = Application.ProductName;
            m_xVersion.Text = "Version " + Application.ProductVersion;
        }
    }
}
