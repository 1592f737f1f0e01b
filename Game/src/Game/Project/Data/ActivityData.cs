/*
 * Immutable record of one activity entry: its id, sort value, link value, picture string and a
 * DateTime window from Start to End, all fixed by the constructor.
 */
using System;

namespace Game.Project.Data{
public class ActivityData {

	public ActivityData(int id, int sort, int link, string picture, DateTime start, DateTime end) {
		Id = id;
		Sort = sort;
		Link = link;
		Picture = picture;
		Start = start;
		End = end;
	}

	public int Id { get; private set; }

	public int Sort { get; private set; }

	public int Link { get; private set; }

	public DateTime Start { get; private set; }

	public DateTime End { get; private set; }

	public string Picture { get; private set; }

}
}
