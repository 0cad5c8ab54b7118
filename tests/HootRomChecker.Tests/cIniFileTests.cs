/*
 * Checks the ini class against a real temp file in one pass: defaults on a missing file,
 * case-insensitive reads, fallbacks for missing or invalid values, then in-place replacement and
 * appends.
 */
using System.IO;
using Xunit;

namespace HootRomChecker.Tests
{
    /// <summary>
    /// iniファイルの読み書きのテスト
    /// </summary>
    public class cIniFileTests
    {
        /// <summary>
        /// 大文字小文字、既定値、置き換え、キーとセクションの追加の規則
        /// </summary>
        [Fact]
        public void ReadAndWrite_FollowProfileRules()
        {
            // The temp file is deleted at once so the first read sees no file.
            var tFile = Path.GetTempFileName();
            File.Delete(tFile);
            var objIni = new cIniFile(tFile);
            Assert.Equal("def", objIni.GetIniString("Main", "X", "def"));
            objIni.SetIniString("Main", "X", "1");
            // Writing to a missing file creates it with just the new section and key.
            Assert.Equal(new[] { "[Main]", "X=1" }, File.ReadAllLines(tFile));

            File.WriteAllLines(tFile, new[] { "; note", "[main]", " x = 5 ", "Flag=TRUE", "Bad=abc", "", "[Other]", "Y=2" });
            Assert.Equal(5, objIni.GetIniInteger("MAIN", "X", 0));
            Assert.Equal(7, objIni.GetIniInteger("Main", "Bad", 7));
            Assert.Equal(8, objIni.GetIniInteger("Main", "None", 8));
            Assert.Equal(9, objIni.GetIniInteger("None", "X", 9));
            Assert.True(objIni.GetIniBool("Main", "Flag", "false"));
            Assert.False(objIni.GetIniBool("Main", "None", "false"));
            Assert.Equal("2", objIni.GetIniString("other", "y", string.Empty));

            objIni.SetIniString("Main", "X", "6");
            objIni.SetIniString("Main", "W", "3");
            objIni.SetIniString("New", "Z", "4");
            // X keeps its position, W goes after Bad and ahead of the blank line, and [New] is
            // appended at the end.
            Assert.Equal(new[] { "; note", "[main]", "X=6", "Flag=TRUE", "Bad=abc", "W=3", "", "[Other]", "Y=2", "[New]", "Z=4" }, File.ReadAllLines(tFile));
            File.Delete(tFile);
        }
    }
}
