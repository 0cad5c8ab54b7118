/*
 * Exercises the main window end to end by creating the real form and driving it as the menus
 * would: private handlers are invoked and private controls are read through reflection. Modal
 * dialogs are dismissed by WinForms timers that close every other open form. Checking runs against
 * throwaway folders, ini and xml files and zip archives built in the temp directory. Each test
 * removes the settings ini beside the executable, and the log tests also remove the log files
 * there, so saved state does not carry over between tests.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace HootRomChecker.Tests
{
    /// <summary>
    /// メイン画面のテスト(メニューの操作と同じくハンドラを呼び出す)
    /// </summary>
    public class HRC_MAINTests
    {
        /// <summary>
        /// 実行ファイルの横の設定ini
        /// </summary>
        private static readonly string SettingsIni = Path.ChangeExtension(Application.ExecutablePath, ".ini");

        /// <summary>
        /// 非公開フィールドの取得
        /// </summary>
        private static T m_Field<T>(Form _form, string _name)
        {
            // Reads a private instance field by name; a misspelled name makes GetField return null
            // and the call throw.
            return (T)_form.GetType().GetField(_name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_form);
        }

        /// <summary>
        /// メニューのクリック
        /// </summary>
        private static void m_Click(Form _form, string _handler)
        {
            // Invokes a private handler with a null sender and empty args, and blocks until it
            // returns.
            _form.GetType().GetMethod(_handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_form, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// ログの各行
        /// </summary>
        private static string[] m_LogLines(Form _form)
        {
            return m_Field<ListView>(_form, "listView").Items.Cast<ListViewItem>().Select(w => w.Text).ToArray();
        }

        /// <summary>
        /// zipの作成
        /// </summary>
        private static void m_MakeZip(string _path, params string[] _nameAndContents)
        {
            // Arguments alternate between entry name and text content, so (a.bin, x, b.bin, y)
            // makes two entries.
            using (var objZip = new ZipArchive(File.Create(_path), ZipArchiveMode.Create))
            {
                for (var tIndex = 0; tIndex < _nameAndContents.Length; tIndex += 2)
                {
                    // Each writer is disposed before the next entry is created, because a
                    // create-mode archive allows only one open entry stream at a time.
                    using (var objWriter = new StreamWriter(objZip.CreateEntry(_nameAndContents[tIndex]).Open()))
                    {
                        objWriter.Write(_nameAndContents[tIndex + 1]);
                    }
                }
            }
        }

        /// <summary>
        /// Mainと同じく起動すると、アセンブリのタイトルで画面が開く
        /// </summary>
        [Fact]
        public void Start_OpensMainWindowWithAssemblyTitle()
        {
            var objForm = new HRC_MAIN();
            var tShown = false;
            // Application.Run blocks until the form closes, so the Shown handler records
            // visibility and closes the form at once to end the loop.
            objForm.Shown += (s, e) => { tShown = objForm.Visible; objForm.Close(); };
            Application.Run(objForm);
            Assert.True(tShown);
            Assert.Equal("HootRomChecker", objForm.Text);
            Assert.NotNull(objForm.Icon);
            File.Delete(SettingsIni);
        }

        /// <summary>
        /// 終了時の位置、サイズ、ログ設定、フォルダが次の起動で戻る
        /// </summary>
        [Fact]
        public void Exit_SavesSettingsAndNextStartRestoresThem()
        {
            // The ini is removed first so the form starts from defaults, which place the window at
            // 100,100.
            File.Delete(SettingsIni);
            var objForm = new HRC_MAIN();
            objForm.Show();
            Assert.Equal(new Point(100, 100), objForm.Location);
            objForm.Location = new Point(40, 30);
            objForm.Size = new Size(700, 500);
            m_Field<ToolStripMenuItem>(objForm, "S_02NoLogTime").Checked = true;
            // Acts as an ini opened earlier; its folder is what the next start should offer as
            // InitialDirectory.
            m_Field<OpenFileDialog>(objForm, "openFileDialog").FileName = Path.Combine(Path.GetTempPath(), "x.ini");
            // 開くを取り消しても、前に開いたiniのフォルダが保存される
            var objTimer = new Timer() { Interval = 100 };
            // The open dialog blocks inside S_01Open_Click, so each tick closes every form except
            // the main one, which cancels the dialog.
            objTimer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(w => w != objForm).ToList().ForEach(w => w.Close());
            objTimer.Start();
            // 検査のテストが消したフォルダをカレントに残さない(Monoのダイアログが読む)
            Environment.CurrentDirectory = Path.GetTempPath();
            m_Click(objForm, "S_01Open_Click");
            objTimer.Stop();
            // Exit writes the location, size, log-time option and last folder to the settings ini
            // that the second form reads.
            m_Click(objForm, "S_01Exit_Click");

            var objNext = new HRC_MAIN();
            objNext.Show();
            Assert.Equal(new Point(40, 30), objNext.Location);
            Assert.Equal(new Size(700, 500), objNext.Size);
            Assert.True(m_Field<ToolStripMenuItem>(objNext, "S_02NoLogTime").Checked);
            Assert.Equal(Path.GetDirectoryName(Path.Combine(Path.GetTempPath(), "x.ini")), m_Field<OpenFileDialog>(objNext, "openFileDialog").InitialDirectory);
            objNext.Close();
            File.Delete(SettingsIni);
        }

        /// <summary>
        /// iniの検査で全ての不一致がログに出て保存され、再実行ではログ設定に従って時刻が付く
        /// </summary>
        [Fact]
        public void Check_LogsEveryMismatchAndSavesLog()
        {
            var tDir = Path.Combine(Path.GetTempPath(), "hrc_check_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(tDir, "dir1"));
            Directory.CreateDirectory(Path.Combine(tDir, "dir2"));
            // data_dir lists two real folders and a missing nodir, separated by semicolons; nodir
            // must produce the missing-folder line.
            File.WriteAllText(Path.Combine(tDir, "check.ini"), "[config]\ntitle_file=title.xml\ndata_dir=dir1;dir2;nodir\nsearch_recursive=0\n");
            // The title xml pulls in one existing and one missing child list and describes cases
            // such as a right CRC under the wrong name, a wrong CRC, a missing rom, an absent
            // archive, an empty romlist and a game with no name.
            File.WriteAllText(Path.Combine(tDir, "title.xml"),
                "<gamelist><childlists><list>child.xml</list><list>missing.xml</list></childlists>" +
                "<game><name>Game A</name><romlist archive=\"a\">" +
                "<rom type=\"prg\" crc32=\"D0E0396A\">alpha.bin</rom>" +
                "<rom type=\"prg\" crc32=\"8F910463\">renamed.bin</rom>" +
                "<rom type=\"snd\" crc32=\"C443D071\">gamma.bin</rom>" +
                "<rom type=\"snd\" crc32=\"12345678\">lost.bin</rom>" +
                "<rom type=\"device\">dev.bin</rom></romlist></game>" +
                "<game><name>Game B</name><romlist archive=\"nothere\"/></game>" +
                "<game><name>Game C</name><romlist/></game>" +
                "<game><romlist archive=\"a\"/></game></gamelist>");
            // Game D names two archives in one attribute, separated by a comma, and one of them is
            // a 7z file.
            File.WriteAllText(Path.Combine(tDir, "child.xml"),
                "<gamelist><game><name>Game D</name><romlist archive=\"seven,dup\">" +
                "<rom type=\"prg\" crc32=\"9654AD6C\">s.bin</rom></romlist></game></gamelist>");
            // a.zip holds alpha.bin, a gamma.bin whose content disagrees with its listed CRC, and
            // a beta2.bin that the expected lines match to renamed.bin by CRC.
            m_MakeZip(Path.Combine(tDir, "dir1", "a.zip"), "alpha.bin", "alpha", "beta2.bin", "beta", "gamma.bin", "delta");
            // The same dup.zip sits in both data folders; the expected lines mark the dir1 copy OK
            // and the dir2 copy both NG and unused.
            m_MakeZip(Path.Combine(tDir, "dir1", "dup.zip"), "x.bin", "x");
            m_MakeZip(Path.Combine(tDir, "dir2", "dup.zip"), "x.bin", "x");
            m_MakeZip(Path.Combine(tDir, "dir2", "unused.zip"), "u.bin", "u");
            // The 7z archive is copied prebuilt from the data folder of the test output.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "seven.7z"), Path.Combine(tDir, "dir2", "seven.7z"));
            // Log files sit beside the executable, named after it with an _ suffix and .log. Old
            // ones are deleted so that exactly one is found afterwards.
            var tLogPattern = Path.GetFileName(Path.ChangeExtension(Application.ExecutablePath, null)) + "_*.log";
            var tExeDir = Path.GetDirectoryName(Application.ExecutablePath);
            Array.ForEach(Directory.GetFiles(tExeDir, tLogPattern), File.Delete);

            var objForm = new HRC_MAIN();
            objForm.Show();
            // With this option checked, log lines carry no timestamp and can be compared
            // literally.
            m_Field<ToolStripMenuItem>(objForm, "S_02NoLogTime").Checked = true;
            m_Field<OpenFileDialog>(objForm, "openFileDialog").FileName = Path.Combine(tDir, "check.ini");
            // Re-run checks the ini whose path is in the open dialog's FileName, without showing
            // the dialog.
            m_Click(objForm, "S_01ReExec_Click");
            var tLines = m_LogLines(objForm);
            var tExpected = new[]
            {
                "-> data_dirに存在しないフォルダがあります(nodir)",
                "data_dirのromの総数(5)",
                $"-> xmlが見つかりません({Path.Combine(tDir, "missing.xml")})",
                "title_file配下のxmlの総数(2)",
                $"** xml [{Path.Combine(tDir, "child.xml")}]",
                "Game A",
                $"-> {Path.Combine(tDir, "dir1", "a.zip")}",
                "-> CRCは合ってますがファイル名が違います(8F910463 -> renamed.bin : beta2.bin)",
                "-> ファイル名は合ってますがCRCが違います(gamma.bin -> C443D071 : 9643FED9)",
                "-> romの中身が不足しています(lost.bin)",
                "-> romが見つかりません(nothere)",
                "-> romlistの属性が不正です",
                "name属性の無いタイトルが存在します",
                "-> 参照されないromがあります(dup)",
                $"-> OK({Path.Combine(tDir, "dir1", "dup.zip")})",
                $"-> NG({Path.Combine(tDir, "dir2", "dup.zip")})",
                $"-> 未使用のファイルがあります({Path.Combine(tDir, "dir2", "dup.zip")})",
                $"-> 未使用のファイルがあります({Path.Combine(tDir, "dir2", "unused.zip")})",
                "終了しました",
            };
            // Only membership is asserted, so the order of these lines may change.
            foreach (var tLine in tExpected)
            {
                Assert.Contains(tLine, tLines);
            }
            // 7zも読めてGame Dに不一致は無く、未使用は上の2つのみ
            Assert.DoesNotContain(tLines, w => w.Contains("例外"));
            Assert.DoesNotContain("Game D", tLines);
            // Exactly two unused lines are expected: the dir2 dup.zip and unused.zip. a.zip and
            // seven.7z must not appear.
            Assert.Equal(2, tLines.Count(w => w.StartsWith("-> 未使用")));
            var tLogFiles = Directory.GetFiles(tExeDir, tLogPattern);
            Assert.Single(tLogFiles);
            // The saved log must match the on-screen list line for line, and it is read as UTF-16.
            Assert.Equal(tLines, File.ReadAllLines(tLogFiles[0], Encoding.Unicode));

            m_Field<ToolStripMenuItem>(objForm, "S_02NoLogTime").Checked = false;
            // 検査中に押された再実行は、途中の検査を崩さない
            var tClicked = false;
            var objTimer = new Timer() { Interval = 1 };
            // The 1 ms timer can fire only while the check pumps messages, so this second click
            // lands mid-run. The assertions below require the finished log to equal the first
            // run's lines once the stamps are stripped.
            objTimer.Tick += (s, e) => { objTimer.Stop(); tClicked = true; m_Field<ToolStripMenuItem>(objForm, "S_01ReExec").PerformClick(); };
            objTimer.Start();
            m_Click(objForm, "S_01ReExec_Click");
            Assert.True(tClicked);
            var tStamped = m_LogLines(objForm);
            // Removes only a leading stamp of the form [dddd/dd/dd dd:dd:dd] followed by one
            // space.
            Assert.Equal(tLines, tStamped.Select(w => Regex.Replace(w, @"^\[\d{4}/\d\d/\d\d \d\d:\d\d:\d\d\] ", string.Empty)));
            Assert.All(tStamped, w => Assert.Matches(@"^\[\d{4}/\d\d/\d\d \d\d:\d\d:\d\d\] ", w));
            objForm.Close();
            File.Delete(SettingsIni);
            Array.ForEach(Directory.GetFiles(tExeDir, tLogPattern), File.Delete);
            Directory.Delete(tDir, true);
        }

        /// <summary>
        /// title_fileのxmlが無い、data_dirが空の時はエラー表示で検査を止める
        /// </summary>
        [Fact]
        public void Check_MissingTitleXmlOrEmptyDataDir_ShowsErrorBox()
        {
            var tDir = Path.Combine(Path.GetTempPath(), "hrc_error_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(tDir);
            // hoot.xml exists in the folder, so the second ini, which names no title_file, passes
            // the title check and stops on the empty data_dir.
            File.WriteAllText(Path.Combine(tDir, "hoot.xml"), "<gamelist/>");
            var objForm = new HRC_MAIN();
            objForm.Show();
            m_Field<ToolStripMenuItem>(objForm, "S_02NoLogTime").Checked = true;
            var tBoxes = new System.Collections.Generic.List<string>();
            var objTimer = new Timer() { Interval = 100 };
            // Collects the caption of each message box before closing it; the boxes are modal, so
            // this runs while m_Click is blocked.
            objTimer.Tick += (s, e) =>
            {
                foreach (var objBox in Application.OpenForms.Cast<Form>().Where(w => w != objForm).ToList())
                {
                    tBoxes.Add(objBox.Text);
                    objBox.Close();
                }
            };
            objTimer.Start();
            // The first ini names a title file that does not exist, and the second has an empty
            // config section.
            foreach (var tIni in new[] { "[config]\ntitle_file=none.xml\ndata_dir=roms\n", "[config]\n" })
            {
                File.WriteAllText(Path.Combine(tDir, "check.ini"), tIni);
                m_Field<OpenFileDialog>(objForm, "openFileDialog").FileName = Path.Combine(tDir, "check.ini");
                m_Click(objForm, "S_01ReExec_Click");
                // The absence of a search line means checking stopped right after the error.
                Assert.DoesNotContain(m_LogLines(objForm), w => w.Contains("romの検索"));
            }
            objTimer.Stop();
            Assert.Equal(new[] { "エラー", "エラー" }, tBoxes);
            // Only the last run's lines remain, so each run clears the log first; with defaults
            // they show title_file hoot.xml, an empty data_dir and search_recursive 0.
            Assert.Equal(new[] { "title_file [hoot.xml]", "data_dir []", "search_recursive [0]" }, m_LogLines(objForm));
            objForm.Close();
            File.Delete(SettingsIni);
            Directory.Delete(tDir, true);
        }

        /// <summary>
        /// iniを開く前の再実行は何もしない
        /// </summary>
        [Fact]
        public void ReExec_BeforeOpen_DoesNothing()
        {
            var objForm = new HRC_MAIN();
            objForm.Show();
            m_Click(objForm, "S_01ReExec_Click");
            Assert.Empty(m_LogLines(objForm));
            objForm.Close();
            File.Delete(SettingsIni);
        }

        /// <summary>
        /// リサイズでログの列幅がリストに合う
        /// </summary>
        [Fact]
        public void Resize_KeepsLogColumnAsWideAsList()
        {
            var objForm = new HRC_MAIN();
            objForm.Show();
            objForm.Size = new Size(640, 480);
            var objListView = m_Field<ListView>(objForm, "listView");
            // After the resize, column 0 must fill the list's width minus its left and right
            // margins.
            Assert.Equal(objListView.Width - objListView.Margin.Left - objListView.Margin.Right, objListView.Columns[0].Width);
            objForm.Close();
            File.Delete(SettingsIni);
        }

        /// <summary>
        /// バージョン情報がメイン画面の位置に開き、ボタンで閉じる
        /// </summary>
        [Fact]
        public void About_OpensAtMainWindowAndClosesWithButton()
        {
            var objForm = new HRC_MAIN();
            objForm.Show();
            objForm.Location = new Point(120, 80);
            // The about box is found in OpenForms after the handler returns, so it was opened
            // modeless; it must take the main window's location.
            m_Click(objForm, "S_03About_Click");
            var objAbout = Application.OpenForms.OfType<HRC_ABOUT>().Single();
            Assert.Equal(new Point(120, 80), objAbout.Location);
            Assert.Equal("HootRomChecker", m_Field<Label>(objAbout, "labelTitle").Text);
            Assert.Equal("Version 1.0.0.0", m_Field<Label>(objAbout, "labelVersion").Text);
            m_Field<Button>(objAbout, "buttonOK").PerformClick();
            // Closing a modeless form disposes it, so IsDisposed shows that OK closed it.
            Assert.True(objAbout.IsDisposed);
            objForm.Close();
            File.Delete(SettingsIni);
        }

        /// <summary>
        /// ヘルプメニューが開くreadme.txtとhistory.txtがビルドで実行ファイルの横に置かれる
        /// </summary>
        [Fact]
        public void Help_TextFilesStandBesideExecutable()
        {
            var tDir = AppDomain.CurrentDomain.BaseDirectory;
            Assert.True(File.Exists(Path.Combine(tDir, "HootRomChecker.exe")));
            Assert.Contains("HootRomChecker", File.ReadAllText(Path.Combine(tDir, "readme.txt")));
            Assert.StartsWith("1.0.0", File.ReadAllText(Path.Combine(tDir, "history.txt")));
        }
    }
}
