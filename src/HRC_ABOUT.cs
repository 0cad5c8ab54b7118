/*
 * Shows the program's title and version in a small dialog. The constructor builds the controls,
 * then fills both labels from the running assembly's metadata, and the OK button closes the
 * window.
 */
using System;
using System.Reflection;
using System.Windows.Forms;

namespace HootRomChecker
{
    /// <summary>
    /// バージョン情報画面クラス
    /// </summary>
    public partial class HRC_ABOUT : Form
    {
        /// <summary>
        /// 初期化
        /// </summary>
        public HRC_ABOUT()
        {
            InitializeComponent();
            Assembly tAssembly = Assembly.GetExecutingAssembly();
            labelTitle.Text = tAssembly.GetCustomAttribute<AssemblyTitleAttribute>().Title;
            // The assembly's four-part version is formatted into text such as Version 1.0.0.0.
            labelVersion.Text = $"Version {tAssembly.GetName().Version}";
        }

        /// <summary>
        /// OKボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
