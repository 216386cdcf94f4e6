using System.Collections.Generic;
using UnityEngine;
using Prime31.MessageKit;

/// <summary>
/// Reads the categories and their phrases from a text file in Resources: a line "[name]" starts a
/// category and each following line is one of its phrases.
/// </summary>
public class DatabaseManager : MonoBehaviour
{
	public string dataFile = "phrases";

	private List<Category> categories;

	// Indexed by category id; index 0, the "all" category, holds every phrase.
	private List<List<string>> phrases;

	public void Initialize ()
	{
		categories = new List<Category> ();
		phrases = new List<List<string>> { new List<string> () };

		foreach (string fileLine in Resources.Load<TextAsset> (dataFile).text.Split ('\n')) {
			string line = fileLine.Trim ();

			if (line.StartsWith ("[")) {
				categories.Add (new Category (categories.Count + 1, line.Trim ('[', ']')));
				phrases.Add (new List<string> ());
			} else if (line.Length > 0) {
				phrases [categories.Count].Add (line);
				phrases [0].Add (line);
			}
		}

		MessageKit.post (MessageKey.DatabaseInitialized);
	}

	public List<Category> GetCategories ()
	{
		return categories;
	}

	public List<string> GetPhrases (Category category)
	{
		return phrases [category.id];
	}
}
