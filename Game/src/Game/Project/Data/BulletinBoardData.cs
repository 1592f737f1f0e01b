/*
 * Immutable bulletin entry holding an id, title, content, and start and end times stored as int
 * timestamps, all set once through the constructor.
 */
using Game.Project.Manager;

namespace Game.Project.Data{
public class BulletinBoardData {
	public BulletinBoardData(int id, string title, string content, int startTimestamp, int endTimestamp) {
		Id = id;
		Title = title;
		Content = content;
		StartTimestamp = startTimestamp;
		EndTimestamp = endTimestamp;
    }

	public int Id { get; private set; }

	public string Title { get; private set; }

	public string Content { get; private set; }

	public int StartTimestamp { get; private set; }

	public int EndTimestamp { get; private set; }
}
}
