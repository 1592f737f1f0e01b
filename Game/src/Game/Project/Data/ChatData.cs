/*
 * Plain chat message: the dictionary constructor runs the shared Init parsing, while the empty one
 * leaves every field at its default.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
namespace Game.Project.Data{
public class ChatData : AbstractChatData {
	public ChatData(Dictionary<string, JToken> dict) {
 		Init(dict);
	}

	public ChatData ()
	{
	}
}
}
