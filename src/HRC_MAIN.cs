/*
 * Main form of a checker that compares archive files on disk with the game lists in a tree of XML
 * files named by a user-chosen ini. m_ReadIniFile runs the whole check in a fixed order, and the
 * lists it shares are filled in that order. m_MakeRomFileNameList fills RomFileNameList with the
 * .zip/.7z files under the data_dir folders. m_MakeXmlFileNameList fills XmlFileNameList by
 * following childlists from the title XML. m_ReadXml checks each game's romlist against the
 * archive contents, recording every archive it opens in ReadedRomFileNameList, which
 * m_FindUnusedRom reads afterwards to report archives no game used. Results go to the ListView log
 * and then to a timestamped log file, and the window layout is kept in an ini named after the
 * executable.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using SharpCompress.Archives;

namespace HootRomChecker
{
    /// <summary>
    /// メイン画面クラス
    /// </summary>
    public partial class HRC_MAIN : Form
    {
        /// <summary>
        /// iniの_titleキー
        /// ※移行用にiniから一時的に読み取る(本来は手動で指定した時に使われる)
        /// </summary>
        private string INI_title_file { get; set; }

        /// <summary>
        /// iniの_data_dirキー
        /// ※移行用にiniから一時的に読み取る(本来は手動で指定した時に使われる)
        /// </summary>
        private string INI_data_dir { get; set; }

        /// <summary>
        /// iniの_search_recursiveキー
        /// ※移行用にiniから一時的に読み取る(本来は手動で指定した時に使われる)
        /// </summary>
        private int INI_search_recursive { get; set; }

        /// <summary>
        /// romの情報
        /// </summary>
        private List<RomFileName> RomFileNameList { get; set; }

        /// <summary>
        /// xmlの情報
        /// </summary>
        private List<XmlFileName> XmlFileNameList { get; set; }

        /// <summary>
        /// 読み込んだrom
        /// </summary>
        private List<String> ReadedRomFileNameList { get; set; }

        /// <summary>
        /// 起動時のカレントパス
        /// </summary>
        private string BasePath { get; set; }

        /// <summary>
        /// CRCチェックの際に保持するファイル名、CRC情報
        /// </summary>
        private class FileNameCRC
        {
            public string Name { get; set; }

            /// <summary>
            /// Holds the CRC32 as a signed 32-bit value; on the XML side 0 means the rom entry had
            /// no crc32 attribute, and m_CheckFileNameCRC then skips every CRC comparison for it.
            /// </summary>
            public int Crc { get; set; }
        }

        /// <summary>
        /// ROMの情報
        /// </summary>
        private class RomFileName
        {
            /// <summary>
            /// Zero-based running count across all data_dir entries, assigned in enumeration order.
            /// </summary>
            public int Order { get; set; }

            public string Name { get; set; }

            /// <summary>
            /// The data_dir entry exactly as written in the ini (possibly relative), not the
            /// resolved folder.
            /// </summary>
            public string DataDir { get; set; }

            /// <summary>
            /// Path as returned by Directory.EnumerateFiles; m_FindUnusedRom compares it by exact
            /// string equality with the paths recorded in ReadedRomFileNameList.
            /// </summary>
            public string FullPath { get; set; }
        }

        /// <summary>
        /// xmlの情報
        /// </summary>
        private class XmlFileName
        {
            /// <summary>
            /// One-based and contiguous, because a missing XML is never added and does not advance
            /// the counter, so m_ReadXml can use it directly as the progress bar value up to the
            /// list count.
            /// </summary>
            public int Order { get; set; }

            /// <summary>
            /// Depth in the childlists tree, 1 for the title file; m_ReadXml prints this many '*'
            /// before each XML path.
            /// </summary>
            public int Hierarchy { get; set; }

            public string FullPath { get; set; }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public HRC_MAIN()
        {
            InitializeComponent();
            // The window caption comes from the assembly's AssemblyTitleAttribute and replaces the
            // designer's "HRC_MAIN" text.
            this.Text = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyTitleAttribute>().Title;
        }

        /// <summary>
        /// ログ表示
        /// </summary>
        /// <param name="_str"></param>
        /// <param name="_error"></param>
        private void m_Log(string _str, bool _error = true)
        {
            // _error defaults to true, so any call that omits the second argument is shown as an
            // error line with a Tomato background; progress and section lines pass false.
            string tStr = string.Empty;
            if (S_02NoLogTime.Checked == true)
            {
                tStr = _str;
            }
            else
            {
                DateTime tNow = DateTime.Now;
                tStr = $"{tNow.ToString("[yyyy/MM/dd HH:mm:ss]")} {_str}";
            }
            // Each entry goes into the single full-width column, so Text is the whole log line
            // that m_SaveLog later writes out.
            listView.Items.Add(new ListViewItem()
            {
                Text = tStr, // カラム0
                BackColor = (_error == true) ? Color.Tomato : SystemColors.Window,
            });
        }

        /// <summary>
        /// ログ例外
        /// </summary>
        /// <param name="_headerStr"></param>
        /// <param name="_message"></param>
        private void m_LogException(string _headerStr, string _message)
        {
            // Exception blocks are framed by two 256-character rows of '*' so they stand out in
            // the log; the header line is omitted when empty.
            m_Log(new string('*', 256));
            if (string.IsNullOrEmpty(_headerStr) == false)
            {
                m_Log(_headerStr);
            }
            m_Log($"-> 例外({_message})");
            m_Log(new string('*', 256));
        }

        /// <summary>
        /// ログ保存
        /// </summary>
        private void m_SaveLog()
        {
            // With an empty log no file is created at all.
            if (listView.Items.Count == 0)
            {
                return;
            }
            // Log file name is the executable path without extension plus "_yyyy-MM-dd
            // HH-mm-ss.log", e.g. C:\app\HootRomChecker_2020-01-02 03-04-05.log; the hyphens in
            // the time keep the name valid on Windows.
            string tLogBaseName = Path.ChangeExtension(Application.ExecutablePath, null); //拡張子削除
            DateTime tNow = DateTime.Now;
            // Encoding.Unicode writes UTF-16 little-endian, and append is false, so a second save
            // within the same second overwrites the earlier file.
            using (StreamWriter objStreamWriter = new StreamWriter(tLogBaseName + string.Format("_{0}.log", tNow.ToString("yyyy-MM-dd HH-mm-ss")), false, System.Text.Encoding.Unicode))
            {
                // 書き込み
                foreach (ListViewItem tListViewItem in listView.Items)
                {
                    objStreamWriter.WriteLine(tListViewItem.Text);
                }
                // ファイルクローズ
                objStreamWriter.Close();
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void m_Init()
        {
            // Settings ini sits next to the executable with the same base name, separate from the
            // ini the user opens for a check.
            cIniFile objIni = new cIniFile(Path.ChangeExtension(Application.ExecutablePath, ".ini"));
            // Without saved values the window opens at (100,100) with size 800x600; StartPosition
            // is Manual in the designer so this Location is honoured.
            this.Location = new Point(objIni.GetIniInteger("Main", "X", 100), objIni.GetIniInteger("Main", "Y", 100));
            this.Size = new Size(objIni.GetIniInteger("Main", "W", 800), objIni.GetIniInteger("Main", "H", 600));
            S_02NoLogTime.Checked = objIni.GetIniBool("Main", "NoLogTime", "false");
            // Restores the folder of the last opened ini so the dialog starts there.
            openFileDialog.InitialDirectory = objIni.GetIniString("Main", "Dir", string.Empty);
            // ListViewのスクロールによるチラつき防止
            listView.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.SetProperty)?.SetValue(listView, true, null);
        }

        /// <summary>
        /// 終了
        /// </summary>
        private void m_End()
        {
            // 位置の保存
            cIniFile objIni = new cIniFile(Path.ChangeExtension(Application.ExecutablePath, ".ini"));
            // Values are written as strings and read back with GetIniInteger/GetIniBool in m_Init,
            // so this order of calls is the round trip for the window state.
            objIni.SetIniString("Main", "X", this.Location.X.ToString());
            objIni.SetIniString("Main", "Y", this.Location.Y.ToString());
            objIni.SetIniString("Main", "W", this.Size.Width.ToString());
            objIni.SetIniString("Main", "H", this.Size.Height.ToString());
            objIni.SetIniString("Main", "NoLogTime", S_02NoLogTime.Checked ? "true" : "false");
            // Dir is saved only after an ini has been opened in this session; otherwise the
            // previously stored folder is left untouched.
            if (string.IsNullOrEmpty(openFileDialog.FileName) == false)
            {
                objIni.SetIniString("Main", "Dir", Path.GetDirectoryName(openFileDialog.FileName));
            }
        }

        /// <summary>
        /// 進捗のクリア
        /// </summary>
        private void m_Clear()
        {
            // Resets both status labels and the progress bar, both on the form and on the taskbar
            // button.
            toolStripStatusLabel01.Text = string.Empty;
            toolStripStatusLabel02.Text = string.Empty;
            toolStripProgressBar.Minimum = 0;
            // Maximum 0 together with Value 0 keeps the bar empty until m_ReadXml sets a real
            // range.
            toolStripProgressBar.Maximum = 0;
            toolStripProgressBar.Value = 0;
            // cTaskbarProgress works on the form's window handle, so this requires the handle to
            // exist, which holds once the form is loaded.
            cTaskbarProgress.SetState(this.Handle, cTaskbarProgress.TaskbarStates.NoProgress);
            //
            ReadedRomFileNameList = new List<string>();
        }

        /// <summary>
        /// iniファイルの読み込み
        /// </summary>
        /// <param name="_fileName"></param>
        private void m_ReadIniFile(string _fileName)
        {
            // Setting the current directory to the ini's folder is what makes the relative
            // title_file, data_dir entries and childlists paths resolve against that folder in the
            // later Path.GetFullPath calls.
            BasePath = Path.GetDirectoryName(_fileName);
            Environment.CurrentDirectory = BasePath;
            // 進捗の初期化
            m_Clear();
            // 出力フィールドの初期化
            listView.Items.Clear();
            toolStripStatusLabel01.Text = "解析中です...";
            // iniファイルの読み込み
            cIniFile objIni = new cIniFile(_fileName);
            // Keys are read from the [config] section; a missing search_recursive counts as 0,
            // meaning top-level files only.
            INI_title_file = objIni.GetIniString("config", "title_file", string.Empty);
            INI_data_dir = objIni.GetIniString("config", "data_dir", string.Empty);
            INI_search_recursive = objIni.GetIniInteger("config", "search_recursive", 0);
            // An empty title_file falls back to hoot.xml, resolved against the ini's folder.
            if (string.IsNullOrEmpty(INI_title_file))
            {
                INI_title_file = "hoot.xml";
            }
            m_Log($"title_file [{INI_title_file}]", false);
            var tTitleFilePath = Path.GetFullPath(INI_title_file);
            // Both validation failures return before the menus are disabled, so Open and Re-run
            // stay usable for another try.
            if (File.Exists(tTitleFilePath) == false)
            {
                MessageBox.Show("hoot.xmlまたはiniのtitle_fileで指定されたxmlが見つかりません", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            m_Log($"data_dir [{INI_data_dir}]", false);
            m_Log($"search_recursive [{INI_search_recursive}]", false);
            // data_dir may hold several folders separated by ';', and is split later in
            // m_MakeRomFileNameList.
            if (string.IsNullOrEmpty(INI_data_dir))
            {
                MessageBox.Show("iniの_data_dirが見つからない、または指定されていません", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // 検査中のDoEventsで開く・再実行が入れ子に動かないよう、終わるまで無効にする
            S_01Open.Enabled = false;
            S_01ReExec.Enabled = false;
            // 【START】romファイルの一覧を取得
            m_Log(new string('-', 256), false);
            m_Log("romの検索", false);
            m_Log(new string('-', 256), false);
            // The five stages must run in this order: the archive list and XML list feed the XML
            // check, the check fills ReadedRomFileNameList, and only then can unused archives be
            // found.
            m_MakeRomFileNameList();
            // 【END】
            // 【START】xmlファイルの一覧を取得
            m_Log(new string('-', 256), false);
            m_Log("xmlの検索", false);
            m_Log(new string('-', 256), false);
            m_MakeXmlFileNameList(tTitleFilePath);
            // 【END】
            // 【START】xmlの中身をチェック
            m_Log(new string('-', 256), false);
            m_Log("xmlのチェック", false);
            m_Log(new string('-', 256), false);
            m_ReadXml();
            // 【END】
            // 【START】どのRomからも参照されない重複Romを探す
            m_Log(new string('-', 256), false);
            m_Log("未参照になる重複romの検索", false);
            m_Log(new string('-', 256), false);
            // Runs after the XML check but reads only RomFileNameList, reporting archives whose
            // names (without extension) repeat across the searched folders.
            m_FindDuplicatedRom();
            // 【END】
            // 【START】どのRomからも参照されないRomを探す
            m_Log(new string('-', 256), false);
            m_Log("未使用のファイルの検索", false);
            m_Log(new string('-', 256), false);
            // Any archive not opened during m_ReadXml is reported here, including archives whose
            // game entry failed before the archive was read.
            m_FindUnusedRom();
            // 【END】
            m_Log(new string('-', 256), false);
            m_Log("終了しました", false);
            toolStripStatusLabel01.Text = "解析完了しました";
            // Menus are re-enabled before the final m_Clear and m_SaveLog, which reset progress
            // and write the log shown so far to a file.
            S_01Open.Enabled = true;
            S_01ReExec.Enabled = true;

            // 進捗の初期化
            m_Clear();
            // ログファイルの出力
            m_SaveLog();
        }

        /// <summary>
        /// XMLの読み込み
        /// </summary>
        private void m_ReadXml()
        {
            // XMLの読み込み
            var tXmlDocument = new XmlDocument();
            // 進捗の設定
            toolStripProgressBar.Minimum = 0;
            // The range is 0..count while each XML's Order runs 1..count, so the bar reaches full
            // on the last file; with three XMLs it shows 1/3, 2/3, 3/3.
            toolStripProgressBar.Maximum = XmlFileNameList.Count();
            var tXmlCount = XmlFileNameList.Count();
            foreach (var tXmlFileName in XmlFileNameList)
            {
                try
                {
                    // 進捗の変更
                    toolStripProgressBar.Value = tXmlFileName.Order;
                    toolStripStatusLabel02.Text = $"{tXmlFileName.Order}/{tXmlCount}";
                    // Mirrors the same progress on the taskbar button.
                    cTaskbarProgress.SetValue(Handle, tXmlFileName.Order, tXmlCount);
                    // One XmlDocument is reused, with Load replacing its content for each file.
                    tXmlDocument.Load(tXmlFileName.FullPath);
                    // Prefix depth shows nesting, e.g. a child list one level below the title file
                    // is logged as "** xml [path]".
                    m_Log($"{new string('*', tXmlFileName.Hierarchy)} xml [{tXmlFileName.FullPath}]", false);
                    // Only game elements directly under the root gamelist are checked; the
                    // childlists entries were already expanded by m_MakeXmlFileNameListSub.
                    foreach (XmlNode tXmlNode in tXmlDocument.SelectNodes("gamelist/game"))
                    {
                        // Each game is passed on as a standalone XML string so m_ReadXmlGame can
                        // query it with paths relative to a game root.
                        m_ReadXmlGame($"<{tXmlNode.Name}>{tXmlNode.InnerXml}</{tXmlNode.Name}>");
                    }
                }
                catch (Exception ex)
                {
                    // A file that fails to load or throws while its games are being read is logged
                    // with its path, and the loop continues with the next XML.
                    m_LogException(tXmlFileName.FullPath, ex.Message);
                }
            }
        }

        /// <summary>
        /// XMLのゲーム情報
        /// </summary>
        /// <param name="_xml"></param>
        private void m_ReadXmlGame(string _xml)
        {
            // Parsing the game into its own document lets the relative paths "name", "romlist" and
            // "romlist/rom" be evaluated from the game element.
            XmlDocument tXmlDocument = new XmlDocument();
            tXmlDocument.LoadXml(_xml);
            XmlNode tXmlNode = tXmlDocument.SelectNodes("game").Item(0);
            // Errors raised while checking one game are logged under that game's name and do not
            // stop the remaining games.
            try
            {
                // タイトル名（必須）
                var tName = tXmlNode.SelectSingleNode("name")?.InnerText;
                // Games without a name are reported and skipped, since the name is needed as the
                // log header for every later message.
                if (string.IsNullOrEmpty(tName))
                {
                    m_Log("name属性の無いタイトルが存在します");
                    return;
                }
                // rom名（必須、複数可）
                var tArchive = tXmlNode.SelectSingleNode("romlist")?.Attributes["archive"]?.InnerText;
                // The archive attribute of romlist lists the archive names to look up; without it
                // the game cannot be matched to any file.
                if (string.IsNullOrEmpty(tArchive))
                {
                    m_Log(tName);
                    m_Log("-> romlistの属性が不正です");
                    return;
                }
                //
                var tRomFileNameList = m_FindRom(tArchive);
                // An empty result means none of the listed names matched an archive found under
                // data_dir.
                if (tRomFileNameList.Any() == false)
                {
                    m_Log(tName);
                    m_Log($"-> romが見つかりません({tArchive})");
                    return;
                }
                //
                m_CheckFileNameCRC(tXmlNode, tRomFileNameList);
            }
            catch (Exception ex)
            {
                // 例外を表示
                m_LogException(tXmlNode.SelectSingleNode("name").InnerText, ex.Message);
            }
            finally
            {
                // Pumps the message loop after every game so the log and progress repaint during a
                // long check; this reentrancy is why Open and Re-run are disabled meanwhile.
                System.Windows.Forms.Application.DoEvents();
            }
        }

        /// <summary>
        /// ファイル名とcrc32の検査
        /// </summary>
        /// <param name="_xml"></param>
        /// <param name="_romFileNameList"></param>
        private void m_CheckFileNameCRC(XmlNode _xml, List<string> _romFileNameList)
        {
            // Entries from all archives of the game are merged into one list, so a file may be
            // found in any of the game's archives.
            var tArchiveFileNameCrcList = m_ReadArchiveContent(_romFileNameList);
            var tXmlFileNameCrcList = m_ReadXmlContent(_xml);
            var tFirst = true;
            foreach (var tXmlFileNameCrc in tXmlFileNameCrcList)
            {
                var tNG = string.Empty;
                // Names are matched ignoring case, and the first matching entry wins if several
                // archives contain the same name.
                var tArchiveFileNameCrc = tArchiveFileNameCrcList.FirstOrDefault(w => string.Equals(w.Name, tXmlFileNameCrc.Name, StringComparison.OrdinalIgnoreCase));
                // 上記転換の項目が直接マッチング・・XMLからrom側の中身を連想するパターン
                if (tArchiveFileNameCrc == null)
                {
                    // With no name match, a known CRC is used to tell a renamed file from a
                    // missing one; without a CRC the file can only be reported as missing.
                    if (tXmlFileNameCrc.Crc != 0)
                    {
                        // ここに入ったのはファイル名が違う事を意味する
                        var tArchiveHitCrc = tArchiveFileNameCrcList.FirstOrDefault(w => w.Crc == tXmlFileNameCrc.Crc);
                        // Example: XML expects "a.bin" with crc32 1234ABCD and the archive has
                        // "A_old.bin" with that CRC, giving the "CRC correct but name differs"
                        // message with both names.
                        if (tArchiveHitCrc != null)
                        {
                            tNG = $"-> CRCは合ってますがファイル名が違います({tXmlFileNameCrc.Crc.ToString("X8")} -> {tXmlFileNameCrc.Name} : {tArchiveHitCrc.Name})";
                        }
                        else
                        {
                            tNG = $"-> romの中身が不足しています({tXmlFileNameCrc.Name})";
                        }
                    }
                    else
                    {
                        tNG = $"-> romの中身が不足しています({tXmlFileNameCrc.Name})";
                    }
                }
                // 上記の項目＋crc32も一致するかどうか。
                else if (tXmlFileNameCrc.Crc != 0)
                {
                    // Reached only when the names match and the XML gives a CRC; entries without
                    // crc32 pass on the name match alone.
                    if (tXmlFileNameCrc.Crc != tArchiveFileNameCrc.Crc)
                    {
                        tNG = $"-> ファイル名は合ってますがCRCが違います({tXmlFileNameCrc.Name} -> {tXmlFileNameCrc.Crc.ToString("X8")} : {tArchiveFileNameCrc.Crc.ToString("X8")})";
                    }
                }
                // An empty tNG means this rom entry passed and nothing is logged for it.
                if (string.IsNullOrEmpty(tNG) == false)
                {
                    // The game name and its archive paths are logged once, before that game's
                    // first problem, so a game with three bad entries gives one header and three
                    // messages, and a fully matching game logs nothing.
                    if (tFirst == true)
                    {
                        m_Log(_xml.SelectSingleNode("name").InnerText);
                        foreach (var tRomFileName in _romFileNameList)
                        {
                            m_Log($"-> {tRomFileName}");
                        }
                        tFirst = false;
                    }
                    m_Log(tNG);
                }
            }
        }

        /// <summary>
        /// XMLのromlistのファイル名とcrc32の一覧を取得
        /// </summary>
        /// <param name="_xml"></param>
        /// <returns></returns>
        private List<FileNameCRC> m_ReadXmlContent(XmlNode _xml)
        {
            // Builds the expected file list from a game's romlist/rom elements, with the element
            // text as the file name.
            var tFilenameCrcList = new List<FileNameCRC>();
            // Rom elements whose type (compared in lower case) is in this list are skipped and
            // never expected inside an archive.
            var tTypeIgnoreList = new List<string>()
            {
                "device", "binary", "conin", "shell", "string", "multi", "loop", "intro", "awbkey"
            };
            foreach (XmlNode tXmlNode in _xml.SelectNodes("romlist/rom"))
            {
                // Every rom element is expected to carry a type attribute; if it is missing,
                // reading InnerText throws and the whole game is logged as an exception by
                // m_ReadXmlGame.
                if (tTypeIgnoreList.Contains(tXmlNode.Attributes["type"].InnerText.ToLower()))
                {
                    continue;
                }
                // Hex text is parsed as a signed 32-bit value, so "FFFFFFFF" becomes -1, matching
                // the int cast applied to archive CRCs in m_ReadArchiveContent.
                var tCrc = tXmlNode.Attributes["crc32"]?.InnerText;
                tFilenameCrcList.Add(new FileNameCRC()
                {
                    Name = tXmlNode.InnerText,
                    Crc = tCrc == null ? 0 : Convert.ToInt32(tCrc, 16)
                });
            }
            return tFilenameCrcList;
        }

        /// <summary>
        /// ROMの中身のファイル名とcrc32の一覧を取得
        /// </summary>
        /// <param name="_romFileNameList"></param>
        /// <returns></returns>
        private List<FileNameCRC> m_ReadArchiveContent(List<string> _romFileNameList)
        {
            // Opens each archive of the game in turn and collects every file entry's name and CRC.
            var tFilenameCrcList = new List<FileNameCRC>();
            foreach (var tRomFileName in _romFileNameList)
            {
                // ArchiveFactory detects the archive format from the file content; an archive that
                // cannot be opened throws, and the exception reaches m_ReadXmlGame before that
                // path is recorded.
                using (var tArchive = ArchiveFactory.Open(tRomFileName))
                {
                    // Directory entries are skipped; Key keeps any folder path inside the archive,
                    // so a file stored as "sub/a.bin" will not match an XML name "a.bin".
                    var tArchivesList = tArchive.Entries.Where(w => w.IsDirectory == false);
                    foreach (var tArchivesItem in tArchivesList)
                    {
                        // The entry CRC is cast to int, keeping the low 32 bits so it compares
                        // equal to the signed value parsed from the XML hex text.
                        tFilenameCrcList.Add(new FileNameCRC()
                        {
                            Name = tArchivesItem.Key,
                            Crc = (int)tArchivesItem.Crc,
                        });
                    }
                    // Marks this archive as used by some game; m_FindUnusedRom relies on these
                    // paths.
                    ReadedRomFileNameList.Add(tRomFileName);
                }
            }
            return tFilenameCrcList;
        }

        /// <summary>
        /// XMLからrom名で見つかるかどうか
        /// romはカンマ区切りで複数指定可
        /// </summary>
        /// <param name="_roms"></param>
        /// <returns></returns>
        private List<string> m_FindRom(string _roms)
        {
            // Resolves the comma-separated archive attribute into full paths of archives found
            // under data_dir.
            List<string> tFindList = new List<string>();
            var tRoms = _roms.Split(',');
            foreach (var tRom in tRoms)
            {
                // Any folder part is dropped, so "sub/foo" is looked up as "foo" and blank items
                // between commas are skipped.
                var tRomFilename = Path.GetFileName(tRom);
                if (string.IsNullOrEmpty(tRomFilename))
                {
                    continue;
                }
                // Compared case-insensitively with the archive name without extension; when
                // several folders hold the same name, the first one in RomFileNameList is used,
                // which is the one m_FindDuplicatedRom reports as OK.
                var tFindRfn = RomFileNameList.FirstOrDefault(w => string.Equals(w.Name, tRomFilename, StringComparison.OrdinalIgnoreCase));
                if (tFindRfn != null)
                {
                    tFindList.Add(tFindRfn.FullPath);
                }
            }
            // Names that match no archive are silently left out; the caller only treats a
            // completely empty result as an error.
            return tFindList;
        }

        /// <summary>
        /// 名前が重複しているrom
        /// </summary>
        private void m_FindDuplicatedRom()
        {
            // Nameがダブっている
            var tDuplicatedRomList = RomFileNameList.GroupBy(rfn => rfn.Name)
                .Where(g => g.Count() > 1)
                .Select(g => new { Name = g.Key, Count = g.Count() })
                .ToList();
            // NameがダブっているRomの表示
            var tDuplicatedRomRfnList = new List<RomFileName>();
            // GroupBy keeps the order of first appearance, and the Where below keeps list order,
            // so the archives of each duplicated name come out grouped in RomFileNameList order.
            foreach (var duplicateRfn in tDuplicatedRomList)
            {
                tDuplicatedRomRfnList.AddRange(RomFileNameList.Where(w => w.Name == duplicateRfn.Name));
            }
            // Tracks the name of the current group so its first archive is shown with the header
            // line and the rest as NG.
            var tBackNameStr = string.Empty;
            foreach (var tDuplicatedRomRfn in tDuplicatedRomRfnList)
            {
                // Example: foo.zip in dir1 and foo.7z in dir2 give the header, then
                // "OK(dir1\foo.zip)" as the copy m_FindRom picks, then "NG(dir2\foo.7z)".
                if (tBackNameStr != tDuplicatedRomRfn.Name)
                {
                    m_Log($"-> 参照されないromがあります({tDuplicatedRomRfn.Name})");
                    m_Log($"-> OK({tDuplicatedRomRfn.FullPath})");
                    tBackNameStr = tDuplicatedRomRfn.Name;
                }
                else
                {
                    m_Log($"-> NG({tDuplicatedRomRfn.FullPath})");
                }
            }
        }

        /// <summary>
        /// ファイル一覧への存在しないファイル
        /// </summary>
        private void m_FindUnusedRom()
        {
            // Compares every found archive with the paths opened during the XML check.
            foreach (var tRomFileName in RomFileNameList)
            {
                // Exact, case-sensitive string comparison; this works because both lists hold the
                // same strings produced by Directory.EnumerateFiles.
                var tFinded = ReadedRomFileNameList.FirstOrDefault(w => w == tRomFileName.FullPath);
                if (tFinded == null)
                {
                    m_Log($"-> 未使用のファイルがあります({tRomFileName.FullPath})");
                }
            }
        }

        /// <summary>
        /// romファイルの一覧
        /// </summary>
        private void m_MakeRomFileNameList()
        {
            // iniファイルから、_data_dirキーを取得・・複数いけるように。
            var tOrder = 0;
            // Rebuilt on each run, so archives from the previous check do not carry over.
            RomFileNameList = new List<RomFileName>();
            // Empty items, such as from a trailing ';', are skipped.
            foreach (var tDataDir in INI_data_dir.Split(';'))
            {
                if (string.IsNullOrEmpty(tDataDir))
                {
                    continue;
                }
                var tSearchOption = SearchOption.TopDirectoryOnly;
                // Only the value 1 turns on subfolder search; any other number searches the top
                // folder only.
                if (INI_search_recursive == 1)
                {
                    tSearchOption = SearchOption.AllDirectories;
                }
                try
                {
                    // Relative entries resolve against the opened ini's folder, because
                    // m_ReadIniFile set it as the current directory.
                    var tFileList = Directory.EnumerateFiles(Path.GetFullPath(tDataDir), "*", tSearchOption);
                    foreach (var tFileName in tFileList)
                    {
                        var tExtension = Path.GetExtension(tFileName).ToLower();
                        // Only .zip and .7z files (any case) are collected; all other files under
                        // the folders are ignored.
                        if (tExtension == ".zip" || tExtension == ".7z")
                        {
                            RomFileNameList.Add(new RomFileName()
                            {
                                Order = tOrder++,
                                Name = Path.GetFileNameWithoutExtension(tFileName),
                                DataDir = tDataDir,
                                FullPath = tFileName
                            });
                        }
                    }
                }
                catch (NotSupportedException)
                {
                    // Each folder's errors are logged separately and the remaining folders are
                    // still searched.
                    m_Log($"-> data_dirの書式に不正な部分があります({tDataDir})");
                }
                catch (DirectoryNotFoundException)
                {
                    m_Log($"-> data_dirに存在しないフォルダがあります({tDataDir})");
                }
                catch (Exception ex)
                {
                    m_LogException(tDataDir, ex.Message);
                }
                finally
                {
                    System.Windows.Forms.Application.DoEvents();
                }
            }
            // The count covers all folders together and is logged as a normal (non-error) line.
            m_Log($"data_dirのromの総数({RomFileNameList.Count()})", false);
        }

        /// <summary>
        /// xmlファイルの一覧を作成
        /// </summary>
        /// <param name="_fileName"></param>
        /// <returns></returns>
        private void m_MakeXmlFileNameList(string _fileName)
        {
            // Cleared before each run, then filled depth-first by the recursive walk starting at
            // the title file.
            XmlFileNameList = new List<XmlFileName>();
            m_MakeXmlFileNameListSub(_fileName);
            m_Log($"title_file配下のxmlの総数({XmlFileNameList.Count()})", false);
        }

        /// <summary>
        /// xmlファイルの一覧を作成
        /// </summary>
        /// <param name="_fileName"></param>
        /// <param name="_hierarchy"></param>
        /// <param name="_order"></param>
        /// <returns></returns>
        private int m_MakeXmlFileNameListSub(string _fileName, int _hierarchy = 1, int _order = 1)
        {
            // A missing file is logged and returns _order unchanged, so it takes no number in the
            // list.
            if (File.Exists(_fileName) == false)
            {
                m_Log($"-> xmlが見つかりません({_fileName})");
                return _order;
            }
            XmlDocument tXmlDocument = new XmlDocument();
            try
            {
                // The file is added before it is parsed, so an XML that fails to load still gets
                // listed and m_ReadXml then logs its load error again.
                XmlFileNameList.Add(new XmlFileName()
                {
                    Order = _order++,
                    Hierarchy = _hierarchy,
                    FullPath = _fileName
                });
                tXmlDocument.Load(_fileName);
                // Each childlists/list element names another XML that is walked depth-first before
                // its later siblings.
                foreach (XmlNode tXmlNode in tXmlDocument.SelectNodes("gamelist/childlists/list"))
                {
                    // パスを相対パスで登録しているため絶対パスに変換(上の階層をたどれるようにhierarchyに+1.)
                    var tChildFileName = Path.GetFullPath(tXmlNode.InnerText);
                    // The returned counter is threaded through the recursion, e.g. title 1, its
                    // first child 2, that child's own child 3, then the title's second child 4.
                    _order = m_MakeXmlFileNameListSub(tChildFileName, _hierarchy + 1, _order);
                }
            }
            catch (Exception ex)
            {
                // A parse error is logged with the file path and ends the walk below this file
                // only.
                m_LogException(_fileName, ex.Message);
            }
            finally
            {
                System.Windows.Forms.Application.DoEvents();
            }
            // The next free Order value, which the parent passes on to its following child.
            return _order;
        }

        /// <summary>
        /// メインフォームのロード
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLoad(object sender, EventArgs e)
        {
            // Restores the saved window layout and options once the form is loaded.
            m_Init();
        }

        /// <summary>
        /// メインフォームのクローズ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the window layout and options on every close, including via the Exit menu.
            m_End();
        }

        /// <summary>
        /// メインフォームのリサイズ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnResize(object sender, EventArgs e)
        {
            // ListViewの横幅設定
            listView.Columns[0].Width = listView.Width - listView.Margin.Left - listView.Margin.Right;
        }

        /// <summary>
        /// ファイルを開く（iniファイル）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void S_01Open_Click(object sender, EventArgs e)
        {
            // The dialog's FileName holds the current ini between runs; it is cleared before
            // showing so the dialog opens without a preset name.
            var tFileName = openFileDialog.FileName;
            openFileDialog.FileName = string.Empty;
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                // 取り消した時は前に開いたiniを残す(再実行と終了時のDirの保存に使う)
                openFileDialog.FileName = tFileName;
                return;
            }
            // Runs the whole check synchronously on the UI thread; it returns only after the log
            // file is written.
            m_ReadIniFile(openFileDialog.FileName);
        }

        /// <summary>
        /// 再実行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void S_01ReExec_Click(object sender, EventArgs e)
        {
            // Does nothing until an ini has been chosen through Open.
            if (string.IsNullOrEmpty(openFileDialog.FileName))
            {
                return;
            }
            // Re-reads the ini and all files from disk, so changes made since the last check are
            // picked up.
            m_ReadIniFile(openFileDialog.FileName);
        }

        /// <summary>
        /// 終了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void S_01Exit_Click(object sender, EventArgs e)
        {
            // Goes through the normal close path, so OnFormClosing still saves the settings.
            this.Close();
        }

        /// <summary>
        /// バージョン情報
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void S_03About_Click(object sender, EventArgs e)
        {
            var objForm = new HRC_ABOUT();
            // Shown modeless at the main window's top-left corner; each click opens another About
            // window.
            objForm.Location = new Point(this.Location.X, this.Location.Y);
            objForm.Show();
        }

        /// <summary>
        /// ReadMeを開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void S_03ReadmeTxt_Click(object sender, EventArgs e)
        {
            var tReadmeTxt = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "readme.txt");
            // The readme is expected next to the executable; nothing happens if it is absent.
            if (File.Exists(tReadmeTxt))
            {
                // Hands the text file path to Process.Start to open it outside this program.
                Process.Start(tReadmeTxt);
            }
        }

        /// <summary>
        /// Historyを開く
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void S_03HistoryTxt_Click(object sender, EventArgs e)
        {
            // Looks for history.txt in the executable's folder, the same way as the readme.
            var tHistoryTxt = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "history.txt");
            if (File.Exists(tHistoryTxt))
            {
                Process.Start(tHistoryTxt);
            }
        }
    }
}
