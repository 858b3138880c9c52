using System;
using System.Windows.Forms;
using System.IO;
using TIPLAYERUTILITYLib;
using TIFILEMANAGERLib;
using System.Xml;

namespace TImeSpan
{
	public class FileSpan
	{
		public FileSpan()
		{
		}

		//------------------------------------------------------------------
		// read specified File
		//------------------------------------------------------------------
		public static Topic	ReadTimeLineXML(string xmlFileName)
		{
			Topic	tiFile = new Topic();
			XmlTextReader	reader = null;
			try{
				// Load the reader with the data file.
				FileStream	xmlFile = new FileStream(
					xmlFileName, 
					FileMode.Open, 
					FileAccess.Read, 
					FileShare.ReadWrite);
				reader = new XmlTextReader(xmlFile);
				reader.XmlResolver = null;
				reader.Read();

				do{
					if(reader.IsStartElement() && !reader.IsEmptyElement){
						if(!reader.Name.Equals("fileVersion")){
							if(reader.Name.Equals("dateFormatSettings")){
								// get show years, months, days, hours, minutes,  BCAD, BCECE, AMPM, 24HourMode, DDMMYYYY
								byte	dateFormatSettings = Convert.ToByte(reader.ReadString());
								tiFile.m_showYear = true;
								tiFile.m_showMonth = tiFile.m_showDay = tiFile.m_showHour = tiFile.m_showMinute = false;
								if((dateFormatSettings&0x7) >= 1) tiFile.m_showMonth = true;
								if((dateFormatSettings&0x7) >= 2) tiFile.m_showDay = true;
								if((dateFormatSettings&0x7) >= 3) tiFile.m_showHour = true;
								if((dateFormatSettings&0x7) >= 4) tiFile.m_showMinute = true;
								tiFile.m_showBCAD = tiFile.m_showBCECE = false;
								tiFile.m_showAMPM = tiFile.m_24HourMode = false;
								tiFile.m_DDMMYYYYMode = true;
								if(((dateFormatSettings>>3)&0x1) == 1) tiFile.m_showBCAD = true;
								if(((dateFormatSettings>>4)&0x1) == 1) tiFile.m_showBCECE = true;
								if(((dateFormatSettings>>5)&0x1) == 1) tiFile.m_showAMPM = true;
								tiFile.m_24HourMode = !tiFile.m_showAMPM;
								if(((dateFormatSettings>>6)&0x1) == 1) tiFile.m_DDMMYYYYMode = false;
							}
							else if(reader.Name.Equals("titleName")){
								tiFile.m_titleName = ConvertFromTIASCII(reader.ReadString());
							}else if(reader.Name.Equals("author")){
								tiFile.m_author = ConvertFromTIASCII(reader.ReadString());
							}else if(reader.Name.Equals("topicDate")){
								string			dateString = reader.ReadString();
								int				daySlash;
								int				yearSlash;
								tiFile.month = Convert.ToInt32(dateString.Substring(0,daySlash = dateString.IndexOf('/',1)));
								tiFile.day = Convert.ToInt32(dateString.Substring(daySlash+1,(yearSlash=dateString.IndexOf('/',daySlash+1))-(daySlash+1)));
								tiFile.year = Convert.ToInt32(dateString.Substring(yearSlash+1,dateString.Length-(yearSlash+1)));
							}else if(reader.Name.Equals("versionMajor")){
								tiFile.m_versionMajor = reader.ReadString();
							}else if(reader.Name.Equals("timeline")){
								reader.Read();
								CCategory	tiCategory = new CCategory();
								tiFile.m_categoryList.Add(tiCategory);
								do{
									if(reader.Name != ""){
										if(reader.Name.Equals("categoryName")){
											tiCategory.m_categoryName = ConvertFromTIASCII(reader.ReadString());
										}else if (reader.Name.Equals("event")){
											CTIEvent	tiEvent = new CTIEvent();
											tiEvent.m_bApprox = false;
											tiEvent.m_bPlural = false;
											string		dateEra = "";
											reader.Read();
											do{
												if(reader.Name != ""){
													if(reader.Name.Equals("event") || reader.Name.Equals("timeline")){
														break; // get out of this loop.
													}else if(reader.Name.Equals("eventName")){
														tiEvent.m_eventName = ConvertFromTIASCII(reader.ReadString());
													}else if(reader.Name.Equals("eventDescription")){
														tiEvent.m_eventDescription = ConvertFromTIASCII(reader.ReadString());
													}else if(reader.Name.Equals("circa")){
														if(reader.ReadString().Equals("1")) {
															tiEvent.m_bApprox = true;
														}
													}else if(reader.Name.Equals("plural")){
														if(reader.ReadString().Equals("1")) {
															tiEvent.m_bPlural = true;
														}
													}else if(reader.Name.Equals("era")){
														dateEra = reader.ReadString();
														if(dateEra.Equals("AD")){
															tiEvent.m_eventDate.ADBC = true;
															tiEvent.m_eventDate.BCECE = false;
														}else{
															tiEvent.m_eventDate.ADBC = false;
															tiEvent.m_eventDate.BCECE = true;
														}
													}else if(reader.Name.Equals("dateFormat")){
														byte	dateFormat = Convert.ToByte(reader.ReadString());
														tiEvent.m_eventDate.showMonth = tiEvent.m_eventDate.showDay = tiEvent.m_eventDate.showHour = tiEvent.m_eventDate.showMinute = false;
														if(dateFormat >= 1) tiEvent.m_eventDate.showMonth = true;
														if(dateFormat >= 2) tiEvent.m_eventDate.showDay = true;
														if(dateFormat >= 3) tiEvent.m_eventDate.showHour = true;
														if(dateFormat == 4) tiEvent.m_eventDate.showMinute = true;
													}else if(reader.Name.Equals("year")){
														tiEvent.m_eventDate.floatYear = Convert.ToInt64(reader.ReadString());
														if(dateEra.Equals("BC")){
															if(tiEvent.m_eventDate.floatYear > 999999999) tiEvent.m_eventDate.billion = true;
															tiEvent.m_eventDate.month = tiEvent.m_eventDate.day = 1;
															tiEvent.m_eventDate.hour = tiEvent.m_eventDate.minute = 0;
															tiEvent.m_eventDate.showDay = tiEvent.m_eventDate.showHour = false;
															tiEvent.m_eventDate.showMinute = tiEvent.m_eventDate.showMonth = false;
														}
													}else if(reader.Name.Equals("month")){
														tiEvent.m_eventDate.month = Convert.ToByte(reader.ReadString());
													}else if(reader.Name.Equals("day")){
														tiEvent.m_eventDate.day = Convert.ToByte(reader.ReadString());
													}else if(reader.Name.Equals("hour")){
														tiEvent.m_eventDate.hour = Convert.ToByte(reader.ReadString());
													}else if(reader.Name.Equals("minute")){
														tiEvent.m_eventDate.minute = Convert.ToByte(reader.ReadString());
													}
												}
											}while(reader.Read());
											tiFile.InsertEvent(tiCategory,tiEvent);
											if(reader.Name.Equals("event")) {
												continue;
											}else if(reader.Name.Equals("timeline")){
												break; // get out of the enclosing Do loop.
											}
										}
										if(reader.Name.Equals("timeline") && reader.NodeType == XmlNodeType.Element){
											tiCategory = new CCategory();
											tiFile.m_categoryList.Add(tiCategory);
										}
									}
								}while(reader.Read());
							}
						}
					}
				}while(reader.Read());
				reader.Close();
				xmlFile.Close();
			}finally{
				if(reader!=null){
					reader.Close();
				}
			}

			return tiFile;
		}

		// conversions to/from TI9 apostrophe-hacked-ASCII (no extended chars or escape code support)
		//------------------------------------------------------------------
		// convert TI ASCII text to .NET CString
		//------------------------------------------------------------------
		public static string ConvertFromTIASCII(string str) 
		{ 
			if(str == null) return "";
			PlayerUtilityClass tiPlayerUtil = new PlayerUtilityClass();
			byte[]	byText = new byte[500];
			object	objText = byText;
			tiPlayerUtil.ConvertText(
			    TITEXTFORMAT.tiAscii8Bit,
			    str,
			    TITEXTFORMAT.tiUNICODE,
			    ref objText
			    );
			return objText.ToString();
		}
		//------------------------------------------------------------------
		// convert UNICODE CString to TI ASCII text
		//------------------------------------------------------------------
		public static string ConvertToTIASCII(string str)
		{ 
			if(str == null) return "";
			PlayerUtilityClass tiPlayerUtil = new PlayerUtilityClass();
			object objText = "asdf";
			tiPlayerUtil.ConvertText(
			    TITEXTFORMAT.tiUNICODE,
			    str,
			    TITEXTFORMAT.tiAscii8Bit,
			    ref objText
			    );
			return objText.ToString();
		}
		//------------------------------------------------------------------
		// write specified File
		//------------------------------------------------------------------
		public static void WriteTimeLineXML(Topic topic, string filename)
		{
			XmlTextWriter writer = null;
			try{
				// Create the writer. Specify indented formatting for readability.
				writer = new XmlTextWriter(filename, null);
				writer.Formatting = Formatting.Indented;
				// Write the XML declaration. 
				writer.WriteStartDocument();

				// Write the warning comment and start the topic element.
				writer.WriteComment("Do not edit this XML document!");
				writer.WriteStartElement("topic");
				writer.WriteElementString("fileVersion","0");
				byte	dateFormatSettings = 0;
				if(topic.m_showMonth) dateFormatSettings++;
				if(topic.m_showDay) dateFormatSettings++;
				if(topic.m_showHour) dateFormatSettings++;
				if(topic.m_showMinute) dateFormatSettings++;
				if(topic.m_showBCAD) dateFormatSettings = (byte)(dateFormatSettings | 0x8);
				if(topic.m_showBCECE) dateFormatSettings = (byte)(dateFormatSettings | 0x10);
				if(topic.m_showAMPM) dateFormatSettings = (byte)(dateFormatSettings | 0x20);
				if(!topic.m_DDMMYYYYMode) dateFormatSettings = (byte)(dateFormatSettings | 0x40);
				writer.WriteElementString("dateFormatSettings", dateFormatSettings.ToString());
				writer.WriteElementString("titleName", ConvertToTIASCII(topic.m_titleName));
				writer.WriteElementString("author", ConvertToTIASCII(topic.m_author));
				writer.WriteElementString("topicDate", string.Format("{0}/{1}/{2}", topic.month.ToString(), topic.day.ToString(), topic.year.ToString()));
				writer.WriteElementString("versionMajor", topic.m_versionMajor);
				//--------------
				// BEGIN LIFELINE
				//--------------
				for(int i=0;i < topic.m_categoryList.Count;i++){
					CCategory	tiCategory = (CCategory)topic.m_categoryList[i];
					writer.WriteStartElement("timeline");
					writer.WriteElementString("categoryName", ConvertToTIASCII(tiCategory.m_categoryName));
					for(int j=0;j < tiCategory.m_eventList.Count;j++){
						// write the eventList
						CTIEvent	tiEvents = (CTIEvent)tiCategory.m_eventList[j];
						writer.WriteStartElement("event");
						WriteEventDateXML(writer, tiEvents, topic);
						writer.WriteElementString("eventName",	ConvertToTIASCII(tiEvents.m_eventName));
						writer.WriteElementString("eventDescription",	ConvertToTIASCII(tiEvents.m_eventDescription));
						writer.WriteEndElement();
						
					}
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
				writer.WriteEndDocument();
				writer.Flush();
				writer.Close();
				writer = null;

				// reload the written file
				System.Xml.XmlDocument xmlDocument=new XmlDocument();
				xmlDocument.XmlResolver = null;
				xmlDocument.PreserveWhitespace=true;					// setting this to true will preserve what was already there
				xmlDocument.Load(filename);
			}catch(UnauthorizedAccessException){
				MessageBox.Show(Resource.IDS_LOCK_NOTICE,Resource.IDS_APP_TITLE);
			}finally{
				if(writer != null){
					writer.Close();
				}
			}
		}

		//------------------------------------------------------------------
		// write event
		//------------------------------------------------------------------
		public static void	WriteEventDateXML(XmlTextWriter writer, CTIEvent tiEvent, Topic topic)
		{
			if(tiEvent.m_bApprox) writer.WriteElementString("circa","1");
				else writer.WriteElementString("circa","0");
			if(tiEvent.m_bPlural) writer.WriteElementString("plural","1");
				else writer.WriteElementString("plural","0");

			if(  (!tiEvent.m_eventDate.ADBC && topic.m_showBCAD)
				||(tiEvent.m_eventDate.BCECE && topic.m_showBCECE)){
				writer.WriteElementString("era","BC");
				writer.WriteElementString("year", tiEvent.m_eventDate.floatYear.ToString());
			}else{
				writer.WriteElementString("era","AD");
				byte	dateFormat = 0;
				if(tiEvent.m_eventDate.showMinute && topic.m_showMinute) dateFormat = 4;
				else if(tiEvent.m_eventDate.showHour && topic.m_showHour) dateFormat = 3;
				else if(tiEvent.m_eventDate.showDay && topic.m_showDay) dateFormat = 2;
				else if(tiEvent.m_eventDate.showMonth && topic.m_showMonth) dateFormat = 1;
				writer.WriteElementString("dateFormat", dateFormat.ToString());
				writer.WriteElementString("year", tiEvent.m_eventDate.floatYear.ToString());
				writer.WriteElementString("month", tiEvent.m_eventDate.month.ToString());
				writer.WriteElementString("day", tiEvent.m_eventDate.day.ToString());
				writer.WriteElementString("hour", tiEvent.m_eventDate.hour.ToString());
				writer.WriteElementString("minute", tiEvent.m_eventDate.minute.ToString());
			}
		}
	}
}
