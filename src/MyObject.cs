/// <summary>
/// Something in the scene that is updated each frame and may paint over it (Base, the players).
/// </summary>
public class MyObject
{
	public virtual void paint(MyGraphics g)
	{
	}

	public virtual void update()
	{
	}
}
