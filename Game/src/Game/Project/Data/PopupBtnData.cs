/*
 * Popup button label with an optional click Action. The label-only constructor leaves Callback
 * null.
 */
using System;

namespace Game.Project.Data{
public class PopupBtnData {
	public PopupBtnData(string content, Action callback) {
		Content = content;
		Callback = callback;
	}

	public PopupBtnData(string content) {
		Content = content;
	}

	public string Content { get; private set; }

	public Action Callback { get; private set; }
}
}
