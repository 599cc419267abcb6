using UnityEngine;

/// <summary>
/// Put on a dance map: dims the scene's ambient light to DARK over TimeChangeColor seconds and
/// gives the old light back when the map goes.
/// </summary>
public class DarkScreen : MonoBehaviour
{
	public static readonly Color DARK = new Color(0.2f, 0.2f, 0.25f, 1f);

	public float TimeChangeColor = 1f;

	private Color startColor;

	private float time;

	private void Start()
	{
		startColor = RenderSettings.ambientLight;
	}

	private void Update()
	{
		if (time < TimeChangeColor)
		{
			time += Time.deltaTime;
			RenderSettings.ambientLight = Color.Lerp(startColor, DARK, (TimeChangeColor > 0f) ? (time / TimeChangeColor) : 1f);
		}
	}

	private void OnDestroy()
	{
		RenderSettings.ambientLight = startColor;
	}
}
