/// <summary>
/// A health line of the profile: type 0 carries a percentage, type 1 a current and maximum value.
/// </summary>
public class HealthInfo
{
	public Image imgIcon;
	public string sInfo;
	public sbyte type;
	public sbyte percentHealth;
	public short curHealth;
	public short maxHealth;

	/// <summary>
	/// Sets percentHealth from curHealth / maxHealth, clamped to 0-100.
	/// </summary>
	public void CalPerNum()
	{
		int per = maxHealth > 0 ? curHealth * 100 / maxHealth : 0;
		percentHealth = (sbyte)UnityEngine.Mathf.Clamp(per, 0, 100);
	}
}
