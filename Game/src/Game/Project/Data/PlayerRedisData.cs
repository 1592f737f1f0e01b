/*
 * Plain holder of public player fields: identity, level, gold, online state, rank, score, title,
 * and the Mj win, lose and draw counts.
 */
namespace Game.Project.Data{
public class PlayerRedisData {
	
	public PlayerRedisData () {
	}

	public int Level;

	public string Id;

	public int LastOnlineTime;

	public int Rank;

	public string AccId;

	public int Gold;

	public string Name;

	public bool Online;

	public int RoleId;

	public string PlayerUid;

	public long Score;

	public int MjWinCount;

	public int MjLoseCount;

	public int MjDrawCount;

	public int TitleId;
}
}
