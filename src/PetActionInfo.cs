/// <summary>
/// A pet action: IDAnim is the pet's clip, IDAnim2 the character's clip when it plays along.
/// </summary>
public class PetActionInfo
{
	public short ID;
	public short IDIcon;
	public sbyte type;
	public sbyte typeMoney;
	public short Price;
	public bool isLoop;
	public string name;
	public string IDAnim;
	public string IDAnim2;
	public short IDParticle;
}
