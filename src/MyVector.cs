using System.Collections.Generic;

/// <summary>
/// Java Vector as the J2ME code uses it: a growable list of objects, read with casts.
/// </summary>
public class MyVector
{
	private List<object> list = new List<object>();

	public MyVector()
	{
	}

	public void addElement(object o)
	{
		list.Add(o);
	}

	public void insertElementAt(object o, int index)
	{
		list.Insert(index, o);
	}

	public void setElementAt(object o, int index)
	{
		list[index] = o;
	}

	/// <summary>
	/// Like Java, an index outside 0..size()-1 throws.
	/// </summary>
	public object elementAt(int index)
	{
		return list[index];
	}

	public bool removeElement(object o)
	{
		return list.Remove(o);
	}

	public void removeElementAt(int index)
	{
		list.RemoveAt(index);
	}

	public void removeAllElements()
	{
		list.Clear();
	}

	public int size()
	{
		return list.Count;
	}
}
