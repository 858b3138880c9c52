using System;

namespace TIMESERVLib
{
	/// <summary>
	/// The converter between a topic's XML (.tsd) and its TI-83 Plus app variable file (.8xv).
	/// </summary>
	public class SpanClass
	{
		public void ConvertXMLToAppVar(string xmlPath, string appVarPath, string title)
		{
			throw new NotImplementedException("issue 5: ConvertXMLToAppVar");
		}

		public void ConvertAppVarToXML(string appVarPath, string xmlPath)
		{
			throw new NotImplementedException("issue 5: ConvertAppVarToXML");
		}
	}
}
