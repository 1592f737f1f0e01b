/*
 * Mutable pair of an amount and its expiry time, both ints set by callers.
 */
namespace Game.Project.Data{
public class FrozenPropertyData {

	public FrozenPropertyData() { }

	public int Amount { get; set; }

	public int ExpiredTime { get; set; }

}
}
