using System;
using System.IO;
using TImeSpan;

namespace TIMESERVLib
{
	/// <summary>
	/// The converter between a topic's XML (.tsd) and its TI-83 Plus app variable file (.8xv).
	/// The app variable holds the whole topic laid out as Topic.GetSize, CCategory.GetSize and
	/// CTIEvent.GetSize count it, strings in the calculator's 8-bit text, little-endian numbers:
	///   header (31): SIGNATURE (8), layout version (1), topic flags (2), title, version and
	///                author lengths (2 each), timeline count (2), reserved (12)
	///   topic date (7): month, day, year (4), reserved
	///   2 per timeline: its size; then the title, version and author
	///   each timeline: name length (2), name, expanded (1), 2 per event: its size, the events
	///   each event: name length (2), name, date (7), the description (the rest of its size)
	///   date: flags (circa, plural, ADBC, BCECE, showMonth, showDay, showHour, showMinute), then
	///         for an event written as BC: year (5), million/billion; else year (2), month, day,
	///         hour, minute
	/// </summary>
	public class SpanClass
	{
		/// <summary>
		/// The first bytes of a topic's app variable, by which a topic is told from other ones.
		/// </summary>
		public static readonly byte[] SIGNATURE = { (byte)'T', (byte)'I', (byte)'m', (byte)'e', (byte)'S', (byte)'p', (byte)'a', (byte)'n' };
		private const int HEADER = 31;
		private const byte APPVAR_TYPE = 0x15;
		/// <summary>
		/// What ConvertXMLToAppVar returns for a topic too big for an app variable.
		/// </summary>
		private const int TOO_BIG = 131085;
		private const int SHARING_VIOLATION = unchecked((int)0x80070020);
		private static readonly byte[] FILE_SIGNATURE = { (byte)'*', (byte)'*', (byte)'T', (byte)'I', (byte)'8', (byte)'3', (byte)'F', (byte)'*', 0x1A, 0x0A, 0x00 };

		/// <summary>
		/// Writes the topic of xmlPath as an app variable file named after appVarPath's file name,
		/// with the title as the file's comment. 0 when written; TOO_BIG, writing nothing, when the
		/// topic does not fit in an app variable; Resource.FILE_SHARING_EXCEPTION when the file is
		/// held open by another.
		/// </summary>
		public int ConvertXMLToAppVar(string xmlPath, string appVarPath, string title)
		{
			byte[] content = Encode(FileSpan.ReadTimeLineXML(xmlPath));
			string name = Path.GetFileNameWithoutExtension(appVarPath.Replace('\\', Path.DirectorySeparatorChar)).ToUpper();

			MemoryStream entry = new MemoryStream();
			BinaryWriter w = new BinaryWriter(entry);
			w.Write((ushort)0x0D);
			w.Write((ushort)(content.Length + 2));
			w.Write(APPVAR_TYPE);
			w.Write(Text(name, 8));
			w.Write((byte)0);
			w.Write((byte)0);
			w.Write((ushort)(content.Length + 2));
			w.Write((ushort)content.Length);
			w.Write(content);
			byte[] data = entry.ToArray();
			if (data.Length > ushort.MaxValue)
				return TOO_BIG;

			try
			{
				// Emptied only once it is open: Mono's File.Create empties a file that it then finds
				// in use.
				using (FileStream stream = new FileStream(appVarPath, FileMode.OpenOrCreate, FileAccess.Write))
				using (BinaryWriter file = new BinaryWriter(stream))
				{
					stream.SetLength(0);
					file.Write(FILE_SIGNATURE);
					file.Write(Text(title, 42));
					file.Write((ushort)data.Length);
					file.Write(data);
					file.Write(Checksum(data));
				}
			}
			catch (IOException e) when (e.HResult == SHARING_VIOLATION)
			{
				return Resource.FILE_SHARING_EXCEPTION;
			}
			return 0;
		}

		/// <summary>
		/// Writes the topic held in the app variable file as the XML that FileSpan writes.
		/// </summary>
		public void ConvertAppVarToXML(string appVarPath, string xmlPath)
		{
			FileSpan.WriteTimeLineXML(Decode(ReadAppVar(appVarPath)), xmlPath);
		}

		/// <summary>
		/// The content of the first variable of an app variable file; throws for any other file.
		/// </summary>
		private static byte[] ReadAppVar(string appVarPath)
		{
			byte[] file = File.ReadAllBytes(appVarPath);
			for (int i = 0; i < FILE_SIGNATURE.Length; i++)
				if (file.Length < 57 + 17 || file[i] != FILE_SIGNATURE[i])
					throw new InvalidDataException("Not a TI-83 Plus variable file: " + appVarPath);
			if (file[55 + 4] != APPVAR_TYPE)
				throw new InvalidDataException("Not an app variable: " + appVarPath);
			int length = BitConverter.ToUInt16(file, 55 + 17);
			byte[] content = new byte[length];
			Array.Copy(file, 55 + 19, content, 0, length);
			return content;
		}

		public static ushort Checksum(byte[] data)
		{
			int sum = 0;
			foreach (byte b in data)
				sum += b;
			return (ushort)sum;
		}

		/// <summary>
		/// The text in the calculator's 8-bit characters, cut or padded with zeros to size, or
		/// unpadded when size is 0.
		/// </summary>
		private static byte[] Text(string text, int size)
		{
			string ti = FileSpan.ConvertToTIASCII(text);
			byte[] bytes = new byte[size > 0 ? size : ti.Length];
			for (int i = 0; i < ti.Length && i < bytes.Length; i++)
				bytes[i] = (byte)ti[i];
			return bytes;
		}

		private static string ReadText(BinaryReader r, int length)
		{
			char[] chars = new char[length];
			for (int i = 0; i < length; i++)
				chars[i] = (char)r.ReadByte();
			return FileSpan.ConvertFromTIASCII(new string(chars));
		}

		private static byte[] Encode(Topic topic)
		{
			byte[] title = Text(topic.m_titleName, 0), version = Text(topic.m_versionMajor, 0), author = Text(topic.m_author, 0);
			MemoryStream stream = new MemoryStream();
			BinaryWriter w = new BinaryWriter(stream);
			w.Write(SIGNATURE);
			w.Write((byte)0);
			bool[] flags = { topic.m_showYear, topic.m_showMonth, topic.m_showDay, topic.m_showHour, topic.m_showMinute,
							   topic.m_showBCAD, topic.m_showBCECE, topic.m_showAMPM, topic.m_DDMMYYYYMode, topic.m_24HourMode };
			w.Write((ushort)Bits(flags));
			w.Write((ushort)title.Length);
			w.Write((ushort)version.Length);
			w.Write((ushort)author.Length);
			w.Write((ushort)topic.m_categoryList.Count);
			w.Write(new byte[HEADER - 19]);
			w.Write((byte)topic.month);
			w.Write((byte)topic.day);
			w.Write(topic.year);
			w.Write((byte)0);
			foreach (CCategory category in topic.m_categoryList)
				w.Write((ushort)category.GetSize());
			w.Write(title);
			w.Write(version);
			w.Write(author);
			foreach (CCategory category in topic.m_categoryList)
			{
				byte[] name = Text(category.m_categoryName, 0);
				w.Write((ushort)name.Length);
				w.Write(name);
				w.Write((byte)0);
				foreach (CTIEvent tiEvent in category.m_eventList)
					w.Write((ushort)tiEvent.GetSize());
				foreach (CTIEvent tiEvent in category.m_eventList)
				{
					name = Text(tiEvent.m_eventName, 0);
					w.Write((ushort)name.Length);
					w.Write(name);
					CTimeLineDate date = tiEvent.m_eventDate;
					w.Write((byte)Bits(new bool[] { tiEvent.m_bApprox, tiEvent.m_bPlural, date.ADBC, date.BCECE, date.showMonth, date.showDay, date.showHour, date.showMinute }));
					if (WrittenAsBC(topic, date))
					{
						for (int i = 0; i < 5; i++)
							w.Write((byte)(date.floatYear >> (8 * i)));
						w.Write((byte)Bits(new bool[] { date.million, date.billion }));
					}
					else
					{
						w.Write((ushort)date.floatYear);
						w.Write(date.month);
						w.Write(date.day);
						w.Write(date.hour);
						w.Write(date.minute);
					}
					w.Write(Text(tiEvent.m_eventDescription, 0));
				}
			}
			return stream.ToArray();
		}

		public static Topic Decode(byte[] content)
		{
			BinaryReader r = new BinaryReader(new MemoryStream(content));
			for (int i = 0; i < SIGNATURE.Length; i++)
				if (r.ReadByte() != SIGNATURE[i])
					throw new InvalidDataException("Not a TImeSpan topic");
			Topic topic = new Topic();
			r.ReadByte();
			int flags = r.ReadUInt16();
			topic.m_showYear = Bit(flags, 0);
			topic.m_showMonth = Bit(flags, 1);
			topic.m_showDay = Bit(flags, 2);
			topic.m_showHour = Bit(flags, 3);
			topic.m_showMinute = Bit(flags, 4);
			topic.m_showBCAD = Bit(flags, 5);
			topic.m_showBCECE = Bit(flags, 6);
			topic.m_showAMPM = Bit(flags, 7);
			topic.m_DDMMYYYYMode = Bit(flags, 8);
			topic.m_24HourMode = Bit(flags, 9);
			int titleLength = r.ReadUInt16(), versionLength = r.ReadUInt16(), authorLength = r.ReadUInt16();
			int count = r.ReadUInt16();
			r.ReadBytes(HEADER - 19);
			topic.month = r.ReadByte();
			topic.day = r.ReadByte();
			topic.year = r.ReadInt32();
			r.ReadByte();
			int[] categorySizes = new int[count];
			for (int c = 0; c < count; c++)
				categorySizes[c] = r.ReadUInt16();
			topic.m_titleName = ReadText(r, titleLength);
			topic.m_versionMajor = ReadText(r, versionLength);
			topic.m_author = ReadText(r, authorLength);
			for (int c = 0; c < count; c++)
			{
				CCategory category = new CCategory();
				int nameLength = r.ReadUInt16();
				category.m_categoryName = ReadText(r, nameLength);
				r.ReadByte();
				topic.m_categoryList.Add(category);
				// The event count is not stored: the size table ends when its sizes, with their
				// own two bytes each, use up what the timeline's size leaves.
				System.Collections.Generic.List<int> sizes = new System.Collections.Generic.List<int>();
				for (int left = categorySizes[c] - nameLength - 3; left > 0; left -= 2 + sizes[sizes.Count - 1])
					sizes.Add(r.ReadUInt16());
				int events = sizes.Count;
				for (int e = 0; e < events; e++)
				{
					CTIEvent tiEvent = new CTIEvent();
					nameLength = r.ReadUInt16();
					tiEvent.m_eventName = ReadText(r, nameLength);
					bool[] bits = Bits(r.ReadByte(), 8);
					tiEvent.m_bApprox = bits[0];
					tiEvent.m_bPlural = bits[1];
					CTimeLineDate date = tiEvent.m_eventDate;
					date.ADBC = bits[2];
					date.BCECE = bits[3];
					date.showMonth = bits[4];
					date.showDay = bits[5];
					date.showHour = bits[6];
					date.showMinute = bits[7];
					if (WrittenAsBC(topic, date))
					{
						for (int i = 0; i < 5; i++)
							date.floatYear |= (long)r.ReadByte() << (8 * i);
						bool[] scale = Bits(r.ReadByte(), 2);
						date.million = scale[0];
						date.billion = scale[1];
						date.month = date.day = 1;
						date.hour = date.minute = 0;
					}
					else
					{
						date.floatYear = r.ReadUInt16();
						date.month = r.ReadByte();
						date.day = r.ReadByte();
						date.hour = r.ReadByte();
						date.minute = r.ReadByte();
					}
					tiEvent.m_eventDescription = ReadText(r, sizes[e] - 2 - nameLength - 7);
					category.m_eventList.Add(tiEvent);
				}
			}
			return topic;
		}

		/// <summary>
		/// True for an event that the XML writes as a BC year alone (FileSpan.WriteEventDateXML).
		/// </summary>
		private static bool WrittenAsBC(Topic topic, CTimeLineDate date)
		{
			return (!date.ADBC && topic.m_showBCAD) || (date.BCECE && topic.m_showBCECE);
		}

		private static int Bits(bool[] flags)
		{
			int bits = 0;
			for (int i = 0; i < flags.Length; i++)
				if (flags[i])
					bits |= 1 << i;
			return bits;
		}

		private static bool[] Bits(int bits, int count)
		{
			bool[] flags = new bool[count];
			for (int i = 0; i < count; i++)
				flags[i] = Bit(bits, i);
			return flags;
		}

		private static bool Bit(int bits, int index)
		{
			return ((bits >> index) & 1) == 1;
		}
	}
}
