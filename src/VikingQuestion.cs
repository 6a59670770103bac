/// <summary>
/// Holds one puzzle as an id, a level number and the layout string that setBoard splits into cells.
/// </summary>
public class VikingQuestion
{
	private int id;

	private int level;

	private string layout;

	public int Id => id;

	public int Level => level;

	public string Layout => layout;

	public VikingQuestion(int id, int level, string layout)
	{
		this.id = id;
		this.level = level;
		this.layout = layout;
	}
}
