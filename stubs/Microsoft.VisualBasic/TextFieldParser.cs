// Replacement for Microsoft.VisualBasic.FileIO.TextFieldParser, which Debian's Mono lacks: only
// what TallaRo's LoadCsv calls. Delimited text: quoted fields with doubled quotes, delimiters and
// line breaks kept inside quotes, blanks trimmed around unquoted fields, blank lines skipped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.VisualBasic.FileIO
{
	public enum FieldType
	{
		Delimited,
		FixedWidth
	}

	public class TextFieldParser : IDisposable
	{
		StreamReader m_xReader;
		string[] m_sDelimiters = new string[0];
		string m_sLine;		// 読み込み済みの次の行 (改行文字つき)

		public TextFieldParser(string path, Encoding defaultEncoding)
		{
			m_xReader = new StreamReader(path, defaultEncoding);
		}

		/// <summary>
		/// TextFieldType is stored but never read, so this stub always parses delimited text,
		/// whereas the library splits FixedWidth text by its field widths.
		/// </summary>
		public FieldType TextFieldType { get; set; }

		public void SetDelimiters(params string[] delimiters)
		{
			m_sDelimiters = delimiters;
		}

		public bool EndOfData
		{
			get
			{
				while (null == m_sLine || 0 == m_sLine.Trim().Length)
				{
					m_sLine = ReadLine();
					if (null == m_sLine)
					{
						return true;
					}
				}
				return false;
			}
		}

		//------------------------------------------------
		// 一レコードのフィールドを読む
		//------------------------------------------------
		public string[] ReadFields()
		{
			if (EndOfData)
			{
				return null;
			}
			string sLine = m_sLine;
			m_sLine = null;
			List<string> xFields = new List<string>();
			StringBuilder xField = new StringBuilder();
			bool bQuoted = false;
			bool bInQuotes = false;
			int i = 0;
			while (true)
			{
				if (sLine.Length <= i)
				{
					// 引用符の中の改行: 次の行へ続く
					sLine = bInQuotes ? ReadLine() : null;
					i = 0;
					if (null == sLine)
					{
						break;
					}
					continue;
				}
				char c = sLine[i];
				string sDelimiter = bInQuotes ? null : Array.Find(m_sDelimiters, d => 0 == string.CompareOrdinal(sLine, i, d, 0, d.Length));
				if (bInQuotes)
				{
					if ('"' == c && i + 1 < sLine.Length && '"' == sLine[i + 1])
					{
						xField.Append(c);
						++i;
					}
					else if ('"' == c)
					{
						bInQuotes = false;
					}
					else
					{
						xField.Append(c);
					}
				}
				else if ('\r' == c || '\n' == c)
				{
					break;
				}
				else if (null != sDelimiter)
				{
					xFields.Add(bQuoted ? xField.ToString() : xField.ToString().Trim());
					xField.Length = 0;
					bQuoted = false;
					i += sDelimiter.Length;
					continue;
				}
				else if ('"' == c && 0 == xField.ToString().Trim().Length)
				{
					xField.Length = 0;
					bQuoted = true;
					bInQuotes = true;
				}
				else if (!bQuoted)
				{
					// Text after a closing quote is dropped here, and an unclosed quote simply
					// runs to end of file; the library throws MalformedLineException in both
					// cases.
					xField.Append(c);
				}
				++i;
			}
			xFields.Add(bQuoted ? xField.ToString() : xField.ToString().Trim());
			return xFields.ToArray();
		}

		// 改行文字を含めて一行読む
		string ReadLine()
		{
			StringBuilder xLine = new StringBuilder();
			int c;
			while (0 <= (c = m_xReader.Read()))
			{
				xLine.Append((char)c);
				if ('\r' == c && '\n' == m_xReader.Peek())
				{
					continue;
				}
				if ('\r' == c || '\n' == c)
				{
					break;
				}
			}
			return 0 < xLine.Length ? xLine.ToString() : null;
		}

		public void Dispose()
		{
			m_xReader.Dispose();
		}
	}
}
