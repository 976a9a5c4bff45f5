namespace Pridavex.CoreSocial.API
{
	/// <summary>
	/// Reads a finished request. WwwRequestBehaviour only keeps it for its caller.
	/// </summary>
	internal delegate void ResponseParser(WwwRequestBehaviour request);
}
