/// <summary>
/// Pops its object to the front: it grows from nothing to its full scale, and shrinks away.
/// </summary>
public class GUI3DPopFrontTransition : GUI3DTransition
{
	protected override void Apply(float shown)
	{
		transform.localScale = shownScale * shown;
	}
}
