/*
 * Holds one byte constant set to 3, which keeps the value within 0 to 255.
 */
using UnityEngine;

public static class ZENROTORConst 
{
	public const byte C_RedownloadLimit = 3;	//重新下載次數限制
}
