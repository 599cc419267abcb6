using UnityEngine;

/// <summary>
/// Sits on a couple's heart: shows the couple's heart score and gives a beat each time it changes.
/// </summary>
public class updateHeartCouble : MonoBehaviour
{
	public int heartScore;

	private int lastScore;

	private float scale = 1f;

	private void Update()
	{
		if (heartScore != lastScore)
		{
			lastScore = heartScore;
			scale = 1.3f;
			TextMesh text = GetComponentInChildren<TextMesh>();
			if (text != null)
			{
				text.text = heartScore.ToString();
			}
		}
		// Eases back to normal size by a fifth of the gap each frame.
		scale = Mathf.Lerp(scale, 1f, 0.2f);
		transform.localScale = new Vector3(scale, scale, scale);
	}
}
