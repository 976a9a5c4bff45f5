/// <summary>
/// The argument of the event; it carries nothing more.
/// </summary>
public class GUI3DOnTransitionEndEvent
{
}
