using System.Collections.Generic;

namespace Pridavex.CoreSocial.API
{
	/// <summary>
	/// Builds the nodes of a parsed document. Integers that overflow JsonInteger become exact
	/// JsonDecimal nodes; a JSON null stays null, which an object node answers with the default.
	/// </summary>
	internal sealed class JsonNodeFactory : IValueFactory
	{
		public NumericConversion GetNumericConversion()
		{
			return NumericConversion.Default;
		}

		public object Create(List<object> items)
		{
			return new JsonArrayNode(items);
		}

		public object Create(Dictionary<string, object> members)
		{
			return new JsonObjectNode(members);
		}

		public object Create(JsonRawValue raw)
		{
			if (raw.Text() == "null")
				return null;

			return new JsonBoolean(raw.Text() == "true");
		}

		public object Create(string value)
		{
			return this.CreateString(value);
		}

		public object CreateString(string value)
		{
			return new JsonString(value);
		}

		public object Create(int value)
		{
			return new JsonInteger(value);
		}

		public object Create(long value)
		{
			return new JsonDecimal(value);
		}

		public object Create(ulong value)
		{
			return new JsonDecimal(value);
		}

		public object Create(double value)
		{
			return new JsonDouble(value);
		}

		public object Create(decimal value)
		{
			return new JsonDecimal(value);
		}
	}
}
