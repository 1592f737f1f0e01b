/*
 * Read-only leaderboard row with identity, rank, score, title and role.
 */
using Game.Core.Common;
namespace Game.Project.Data{
public class LeaderboardRowData {
    private uint _roldId;
    public LeaderboardRowData(string uid, string name, string accountId, uint rank, uint score, uint roleId, uint titleId) {
        Uid = uid;
        Name = name;
        AccountId = accountId;
        Rank = rank;
        Score = score;
        RoleId = roleId;
        TitleId = titleId;
    }

    public string Uid { get; private set; }

    public string Name { get; private set; }

    public string AccountId { get; private set; }

    public uint Rank { get; private set; }

    public uint Score { get; private set; }

	public uint TitleId { get; private set; }

    /// <summary>
    /// For the row whose AccountId matches the current player's account, the role comes from the
    /// CharNo currently in PlayerData, not the value given to the constructor. Other rows return
    /// the stored value.
    /// </summary>
    public uint RoleId {
        get {
            uint roleId;
            if(AccountId == SingletonBase<PlayerData>.Instance.Account.Acc){
                roleId = System.Convert.ToUInt32(SingletonBase<PlayerData>.Instance.Role.CharNo);
            }else{
                roleId = _roldId;
            }
            return roleId;
        }
        private set {
            _roldId = value;
        }
    }
	
}
}
