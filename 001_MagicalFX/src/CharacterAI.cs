using UnityEngine;

/// <summary>
/// The kids character's look: which of its characters is chosen and their images.
/// </summary>
public class CharacterAI : MonoBehaviour {

	public Sprite[] CharactersImage;
	public int CharacterNo;
}
