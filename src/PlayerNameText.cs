/*
 * Shows a player's name with the first-player or second-player sprite, chosen by the player's
 * number.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerNameText : MonoBehaviour
{
	public Image image;
	public Text text;
	public Sprite firstPlayerSprite;
	public Sprite secondPlayerSprite;

	public void SetPlayer (Player player)
	{
		image.sprite = (player.Number == PlayerNumber.FIRST) ? firstPlayerSprite : secondPlayerSprite;
		text.text = player.Name;
	}
}
