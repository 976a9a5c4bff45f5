namespace GUI3D
{
	/// <summary>
	/// The argument of a click; it carries nothing more.
	/// </summary>
	public class GUI3DOnClickEvent
	{
	}
}
