/*
 * Reads and writes key=value settings grouped under [section] headers in a text file, matching
 * section and key names without regard to case. Every public call re-reads the whole file through
 * m_ReadLines and finds the key with m_FindKey, so nothing is cached between calls. SetIniString
 * then rewrites the entire file. The typed readers build on GetIniString, and a missing file reads
 * as empty, so lookups fall back to their defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace HootRomChecker
{
    /// <summary>
    /// iniファイルの読み書きクラス
    /// ※WindowsのGetPrivateProfileString等と同じ規則(セクション、キーは大文字小文字を区別しない)で読み書きする
    /// </summary>
    public class cIniFile
    {
        /// <summary>
        /// iniファイルのパス
        /// </summary>
        private string FileName { get; set; }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="_fileName"></param>
        public cIniFile(string _fileName)
        {
            FileName = _fileName;
        }

        /// <summary>
        /// 文字列の読み込み(ファイル、セクション、キーが無い時は_default)
        /// </summary>
        /// <param name="_section"></param>
        /// <param name="_key"></param>
        /// <param name="_default"></param>
        /// <returns></returns>
        public string GetIniString(string _section, string _key, string _default)
        {
            var tLines = m_ReadLines();
            int tSectionEnd;
            var tIndex = m_FindKey(tLines, _section, _key, out tSectionEnd);
            if (tIndex < 0)
            {
                return _default;
            }
            // Takes everything after the first '=' and trims it, so the line " x = 5 " yields 5
            // and a value may itself contain '='.
            return tLines[tIndex].Substring(tLines[tIndex].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// 数値の読み込み(キーが無い、または数値でない時は_default)
        /// </summary>
        /// <param name="_section"></param>
        /// <param name="_key"></param>
        /// <param name="_default"></param>
        /// <returns></returns>
        public int GetIniInteger(string _section, string _key, int _default)
        {
            int tValue;
            // An empty default is passed so that a missing key fails TryParse and yields _default,
            // the same as a non-numeric value such as abc.
            if (int.TryParse(GetIniString(_section, _key, string.Empty), out tValue) == false)
            {
                return _default;
            }
            return tValue;
        }

        /// <summary>
        /// 真偽値の読み込み("true"の時のみtrue)
        /// </summary>
        /// <param name="_section"></param>
        /// <param name="_key"></param>
        /// <param name="_default"></param>
        /// <returns></returns>
        public bool GetIniBool(string _section, string _key, string _default)
        {
            // _default is only a fallback string and is also compared with true
            // case-insensitively, so TRUE counts and any other text reads as false.
            return string.Equals(GetIniString(_section, _key, _default), "true", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 文字列の書き込み
        /// キーがあればその行を置き換え、無ければセクションの末尾に、セクションも無ければファイルの末尾に追加する
        /// </summary>
        /// <param name="_section"></param>
        /// <param name="_key"></param>
        /// <param name="_value"></param>
        public void SetIniString(string _section, string _key, string _value)
        {
            var tLines = m_ReadLines();
            int tSectionEnd;
            var tIndex = m_FindKey(tLines, _section, _key, out tSectionEnd);
            if (tIndex >= 0)
            {
                // The line is rebuilt from _key as passed, so the original spacing and key casing
                // are lost: " x = 5 " becomes X=6.
                tLines[tIndex] = $"{_key}={_value}";
            }
            else if (tSectionEnd >= 0)
            {
                // セクションの後ろの空行より前に追加
                while (tLines[tSectionEnd - 1].Trim().Length == 0)
                {
                    tSectionEnd--;
                }
                tLines.Insert(tSectionEnd, $"{_key}={_value}");
            }
            else
            {
                tLines.Add($"[{_section}]");
                tLines.Add($"{_key}={_value}");
            }
            // Written with the same Encoding.Default that m_ReadLines reads with, so a write
            // followed by a read decodes consistently.
            File.WriteAllLines(FileName, tLines, Encoding.Default);
        }

        /// <summary>
        /// 全行の読み込み(ファイルが無い時は空)
        /// </summary>
        /// <returns></returns>
        private List<string> m_ReadLines()
        {
            if (File.Exists(FileName) == false)
            {
                return new List<string>();
            }
            return File.ReadAllLines(FileName, Encoding.Default).ToList();
        }

        /// <summary>
        /// キーの行を探す
        /// </summary>
        /// <param name="_lines"></param>
        /// <param name="_section"></param>
        /// <param name="_key"></param>
        /// <param name="_sectionEnd">セクションの次の行(セクションが無い時は-1)</param>
        /// <returns>キーの行(無い時は-1)</returns>
        private int m_FindKey(List<string> _lines, string _section, string _key, out int _sectionEnd)
        {
            var tFound = -1;
            _sectionEnd = -1;
            for (var tIndex = 0; tIndex < _lines.Count; tIndex++)
            {
                var tLine = _lines[tIndex].Trim();
                // Any trimmed line that starts with [ and contains ] counts as a header, and the
                // name between them is trimmed before comparing.
                if (tLine.StartsWith("[") == true && tLine.Contains("]") == true)
                {
                    // 最初に一致したセクションのみ対象
                    if (_sectionEnd >= 0)
                    {
                        // A later header ends the matched section, so keys in a second section
                        // with the same name are never seen.
                        break;
                    }
                    if (string.Equals(tLine.Substring(1, tLine.IndexOf(']') - 1).Trim(), _section, StringComparison.OrdinalIgnoreCase))
                    {
                        _sectionEnd = tIndex + 1;
                    }
                    continue;
                }
                if (_sectionEnd < 0)
                {
                    continue;
                }
                // This advances on every line inside the section, blank and comment lines
                // included, so it ends just past the section's last line.
                _sectionEnd = tIndex + 1;
                var tPos = tLine.IndexOf('=');
                // tPos > 0 skips lines with nothing before '=', and tFound < 0 keeps the first of
                // any duplicate keys.
                if (tFound < 0 && tPos > 0 && string.Equals(tLine.Substring(0, tPos).Trim(), _key, StringComparison.OrdinalIgnoreCase))
                {
                    tFound = tIndex;
                }
            }
            return tFound;
        }
    }
}
