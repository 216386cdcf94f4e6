public class Category
{
	public int id;
	public string name;

	/// <summary>
	/// Id 0 is the "all" category; the database numbers its categories from 1.
	/// </summary>
	public Category (int id, string name)
	{
		this.id = id;
		this.name = name;
	}
}
