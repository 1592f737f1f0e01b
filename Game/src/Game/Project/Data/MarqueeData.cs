/*
 * Marquee text parsed by Init. When SubType is 1 and arguments exist, the first argument becomes
 * the JpAnnounce integer; otherwise JpAnnounce stays 0.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
namespace Game.Project.Data{
public class MarqueeData : AbstractChatData {
	public MarqueeData (Dictionary<string, JToken> dict) {
		Init (dict);
		if (_msgArgs != null && SubType == 1) {
			JpAnnounce = System.Convert.ToInt32 (_msgArgs [0]);
		}
	}

	public int JpAnnounce { get; private set; }
}
}
