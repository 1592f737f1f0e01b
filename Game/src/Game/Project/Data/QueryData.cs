/*
 * Collects what a popup query needs: text with its alignment, a button list, a delay, a close
 * callback and the QueryEntering layer. It starts with no buttons and the layer set to Normal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Project.Data{
public class QueryData {
	public QueryData() {
		Btns = new List<PopupBtnData>();
		EnteringNum = QueryEntering.Normal;
	}

	public string Content { get; private set; }

	public List<PopupBtnData> Btns { get; private set; }

	public float DelayTime { get; private set; }

	public Action CloseCb { get; private set; }

	public QueryEntering EnteringNum { get; private set; }

	public NGUIText.Alignment Alignment { get; private set; }

	public void SetContent(string content, NGUIText.Alignment alignments) {
		Content = content;
		Alignment = alignments;
	}

	/// <summary>
	/// Defaults the alignment to Center.
	/// </summary>
	public void SetContent(string content) {
		SetContent(content, NGUIText.Alignment.Center);
	}

	/// <summary>
	/// Stores the caller's list itself, so later AddBtn calls also change that list, and a null
	/// list makes AddBtn throw.
	/// </summary>
	public void SetBtn(List<PopupBtnData> btns) {
		Btns = btns;
	}

	public void AddBtn(PopupBtnData btn) {
		Btns.Add(btn);
	}

	public void SetDelayTime(float time) {
		DelayTime = time;
	}

	public void SetCloseCb(Action cb) {
		CloseCb = cb;
	}

	public void AddCloseCb(Action cb) {
		// Combines with any callback already set, while SetCloseCb replaces it.
		CloseCb += cb;
	}

	public void SetQueryEntering(QueryEntering num) {
		EnteringNum = num;
	}
}

public enum QueryEntering {
	Background, Normal, Foreground
}
}
