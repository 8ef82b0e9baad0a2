/*
 * Shows the product name and version of the assembly that holds this dialog, reading both through
 * reflection when the form is built.
 */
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
            System.Reflection.AssemblyName xName = GetType().Assembly.GetName();
            m_xProduct.Text = xName.Name;
            m_xVersion.Text = "Version " + xName.Version;
        }
    }
}
