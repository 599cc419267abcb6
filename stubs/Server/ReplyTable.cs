// Stand-in for the game's server (not available here): the reply table and the message framing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GameServer
{
	/// <summary>
	/// The client's framing: command (1 signed byte), payload length (4-byte big-endian int),
	/// payload.
	/// </summary>
	public static class Frame
	{
		/// <summary>
		/// Reads one message; false at the end of the stream.
		/// </summary>
		public static bool Read(Stream s, out sbyte command, out byte[] payload)
		{
			command = 0;
			payload = null;
			int c = s.ReadByte();
			if (c < 0)
			{
				return false;
			}
			byte[] head = ReadFully(s, 4);
			command = (sbyte)c;
			payload = ReadFully(s, (head[0] << 24) | (head[1] << 16) | (head[2] << 8) | head[3]);
			return true;
		}

		public static byte[] Encode(sbyte command, byte[] payload)
		{
			byte[] frame = new byte[5 + payload.Length];
			frame[0] = (byte)command;
			frame[1] = (byte)(payload.Length >> 24);
			frame[2] = (byte)(payload.Length >> 16);
			frame[3] = (byte)(payload.Length >> 8);
			frame[4] = (byte)payload.Length;
			Buffer.BlockCopy(payload, 0, frame, 5, payload.Length);
			return frame;
		}

		private static byte[] ReadFully(Stream s, int length)
		{
			byte[] data = new byte[length];
			for (int n = 0; n < length;)
			{
				int r = s.Read(data, n, length - n);
				if (r <= 0)
				{
					throw new EndOfStreamException();
				}
				n += r;
			}
			return data;
		}
	}

	/// <summary>
	/// One reply message of the table.
	/// </summary>
	public class Reply
	{
		public sbyte Command;

		public byte[] Payload;

		/// <summary>
		/// The port the row applies to ("data" or "game"), or null for both.
		/// </summary>
		public string Section;
	}

	/// <summary>
	/// The table of replies.txt: rows "REQUEST => REPLY" (see the file's header).
	/// </summary>
	public class ReplyTable
	{
		private readonly Dictionary<string, List<Reply>> rows = new Dictionary<string, List<Reply>>();

		public static ReplyTable Load(string path)
		{
			return Parse(File.ReadAllText(path));
		}

		public static ReplyTable Parse(string text)
		{
			ReplyTable table = new ReplyTable();
			string[] lines = text.Split('\n');
			string section = null;
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].Trim();
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				if (line == "[data]" || line == "[game]")
				{
					section = line.Substring(1, 4);
					continue;
				}
				try
				{
					table.AddRow(line, section);
				}
				catch (Exception e)
				{
					throw new FormatException("replies line " + (i + 1) + ": " + e.Message);
				}
			}
			return table;
		}

		private void AddRow(string line, string section)
		{
			int arrow = line.IndexOf("=>", StringComparison.Ordinal);
			if (arrow < 0)
			{
				throw new FormatException("no =>");
			}
			string[] request = line.Substring(0, arrow).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (request.Length < 1 || request.Length > 2)
			{
				throw new FormatException("the request is CMD or CMD SUB");
			}
			string key = Key(sbyte.Parse(request[0]), (request.Length == 2) ? sbyte.Parse(request[1]) : (sbyte?)null);
			List<string> tokens = Tokenize(line.Substring(arrow + 2));
			if (tokens.Count == 0)
			{
				throw new FormatException("no reply command");
			}
			Reply reply = new Reply();
			reply.Command = sbyte.Parse(tokens[0]);
			reply.Section = section;
			MemoryStream payload = new MemoryStream();
			for (int i = 1; i < tokens.Count; i++)
			{
				WriteField(payload, tokens[i]);
			}
			reply.Payload = payload.ToArray();
			if (!rows.TryGetValue(key, out List<Reply> list))
			{
				list = new List<Reply>();
				rows[key] = list;
			}
			list.Add(reply);
		}

		private static string Key(sbyte command, sbyte? sub)
		{
			return sub.HasValue ? command + " " + sub.Value : command.ToString();
		}

		/// <summary>
		/// The replies to a request on a port ("data", "game"; null: rows of no section only): the
		/// port's rows naming its command and sub-command (its first payload byte), else those
		/// naming its command alone, else none.
		/// </summary>
		public List<Reply> Find(sbyte command, byte[] payload, string section = null)
		{
			List<Reply> list = (payload.Length > 0) ? Rows(Key(command, (sbyte)payload[0]), section) : new List<Reply>();
			return (list.Count > 0) ? list : Rows(Key(command, null), section);
		}

		private List<Reply> Rows(string key, string section)
		{
			return rows.TryGetValue(key, out List<Reply> list) ? list.FindAll(r => r.Section == null || r.Section == section) : new List<Reply>();
		}

		/// <summary>
		/// Splits on spaces, keeping a double-quoted utf value (with \" and \\) as one token.
		/// </summary>
		private static List<string> Tokenize(string s)
		{
			List<string> tokens = new List<string>();
			StringBuilder cur = new StringBuilder();
			bool quoted = false;
			bool any = false;
			for (int i = 0; i < s.Length; i++)
			{
				char ch = s[i];
				if (quoted)
				{
					if (ch == '\\' && i + 1 < s.Length)
					{
						cur.Append(s[++i]);
					}
					else if (ch == '"')
					{
						quoted = false;
					}
					else
					{
						cur.Append(ch);
					}
				}
				else if (ch == '"')
				{
					quoted = true;
					any = true;
				}
				else if (char.IsWhiteSpace(ch))
				{
					if (any)
					{
						tokens.Add(cur.ToString());
						cur.Clear();
						any = false;
					}
				}
				else
				{
					cur.Append(ch);
					any = true;
				}
			}
			if (quoted)
			{
				throw new FormatException("unclosed quote");
			}
			if (any)
			{
				tokens.Add(cur.ToString());
			}
			return tokens;
		}

		private static void WriteField(MemoryStream os, string token)
		{
			int colon = token.IndexOf(':');
			if (colon < 0)
			{
				throw new FormatException("field without TYPE: " + token);
			}
			string type = token.Substring(0, colon);
			string value = token.Substring(colon + 1);
			switch (type)
			{
			case "byte":
				os.WriteByte((byte)sbyte.Parse(value));
				break;
			case "short":
				WriteBig(os, short.Parse(value), 2);
				break;
			case "int":
				WriteBig(os, int.Parse(value), 4);
				break;
			case "long":
				WriteBig(os, long.Parse(value), 8);
				break;
			case "bool":
				os.WriteByte((byte)(bool.Parse(value) ? 1 : 0));
				break;
			case "utf":
			{
				byte[] bytes = Encoding.UTF8.GetBytes(value);
				WriteBig(os, bytes.Length, 2);
				os.Write(bytes, 0, bytes.Length);
				break;
			}
			case "bytes":
			{
				byte[] bytes = Convert.FromHexString(value);
				os.Write(bytes, 0, bytes.Length);
				break;
			}
			default:
				throw new FormatException("unknown type " + type);
			}
		}

		private static void WriteBig(MemoryStream os, long v, int size)
		{
			for (int i = size - 1; i >= 0; i--)
			{
				os.WriteByte((byte)(v >> (8 * i)));
			}
		}
	}
}
