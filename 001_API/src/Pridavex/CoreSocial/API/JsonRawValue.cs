namespace Pridavex.CoreSocial.API
{
	/// <summary>
	/// The token text of a JSON literal as the parser read it: true, false or null.
	/// </summary>
	internal sealed class JsonRawValue
	{
		private readonly string text;

		public JsonRawValue(string text)
		{
			this.text = text;
		}

		public string Text()
		{
			return this.text;
		}
	}
}
