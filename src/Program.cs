using System;
using System.Windows.Forms;

namespace HootRomChecker
{
    /// <summary>
    /// 起動クラス
    /// </summary>
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイント
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new HRC_MAIN());
        }
    }
}
