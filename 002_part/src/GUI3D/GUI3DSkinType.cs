/// <summary>
/// Names one skin: an image by group and name. GUI3DGlobalParameters hands out one instance per
/// skin, so skin types compare by reference.
/// </summary>
public class GUI3DSkinType
{
	public static readonly GUI3DSkinType None = new GUI3DSkinType(string.Empty, string.Empty);

	public readonly string Group;
	public readonly string Name;

	public GUI3DSkinType(string group, string name)
	{
		Group = group;
		Name = name;
	}

	public override string ToString()
	{
		return Group + "/" + Name;
	}
}
