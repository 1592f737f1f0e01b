/*
 * Groups the derby race constants: a wait in seconds, horse counts and speed ratios, and the scene
 * names of two racecourses.
 */
using UnityEngine;

public static class DerbyDefine
{
	public const int RED_WAIT_TIME = 5;		//幾秒後紅燈
	public const int MAX_HORSE_COUNT = 6;		//賽馬數
	public const int GOD_HORSE_NUMBER = 7;		//犇霸天
	public const int GOD_HORSE_DIFFZ = 50;		//犇霸天增減速比率前五馬
	public const int GOD_HORSE_FINAL_DIFFZ = 70;		//犇霸天增減速比率第六馬
	public const string RACECOURSE_WORLD = "scene_w01";
	public const string RACECOURSE_TW = "scene_c01";
}
