/*
 * Browser facet with typed accessors for browser_* keys in the JSON it shares with Core, so
 * Base.Clear removes exactly these keys; BrowserLanguage holds a list of strings.
 */
using System.Collections.Generic;

namespace Autodesk.CalvoRia.Facets
{
	internal class Browser : Base
	{
		public string BrowserType
		{
			get { return (string)Data["browser_type"]; }
			set { Data["browser_type"] = value; }
		}
		public string BrowserUserAgent
		{
			get { return (string)Data["browser_user_agent"]; }
			set { Data["browser_user_agent"] = value; }
		}
		public string BrowserPlatform
		{
			get { return (string)Data["browser_platform"]; }
			set { Data["browser_platform"] = value; }
		}
		public List<string> BrowserLanguage
		{
			get { return (List<string>)Data["browser_language"]; }
			set { Data["browser_language"] = value; }
		}
	}
}
