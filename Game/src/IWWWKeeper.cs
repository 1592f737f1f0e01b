/*
 * Declares one method through which an implementer is handed a named Unity WWW download.
 */
using UnityEngine;

public interface IWWWKeeper 
{
	void DoKeepOne(string strInputName, WWW cDownload);
}
