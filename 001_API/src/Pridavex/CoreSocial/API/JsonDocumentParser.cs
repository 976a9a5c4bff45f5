/*
 * Parses one JSON text into nodes. Parse resets the cursor, and ReadValue picks a reader by the
 * first non-whitespace character. The object and array readers call ReadValue again for each
 * nested value. All readers share the text and the position, and move the position past what they
 * consume through Skip, Accept and Expect. Every finished value goes through the factory, which
 * picks the node types, and a JSON null comes back as null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Pridavex.CoreSocial.API
{
	/// <summary>
	/// Reads one JSON value by recursive descent and builds it through an IValueFactory. Malformed
	/// input throws FormatException naming what was expected and where.
	/// </summary>
	internal sealed class JsonDocumentParser
	{
		/// <summary>
		/// Their first letters differ, so at most one can match what ReadValue dispatched on.
		/// </summary>
		private static readonly string[] Literals = { "true", "false", "null" };

		private readonly IValueFactory factory = new JsonNodeFactory();
		/// <summary>
		/// Shared by all readers; position is the index of the next unread character.
		/// </summary>
		private string json;
		private int position;

		public IPropertyBag Parse(string json)
		{
			this.json = json;
			this.position = 0;
			var document = this.ReadValue();
			this.SkipWhitespace();
			// Trailing text is an error: "1 2" reads 1, then fails here at position 2.
			if (this.position < this.json.Length)
				throw this.Error("the end of the text");

			return (IPropertyBag) document;
		}

		private object ReadValue()
		{
			this.SkipWhitespace();
			if (this.position == this.json.Length)
				throw this.Error("a value");

			// Any other character goes to ReadNumber, which reports "a value" when no digit starts
			// there.
			switch (this.json[this.position])
			{
				case '{':
					return this.ReadObject();
				case '[':
					return this.ReadArray();
				case '"':
					return this.factory.CreateString(this.ReadString());
				case 't':
				case 'f':
				case 'n':
					return this.factory.Create(this.ReadLiteral());
				default:
					return this.ReadNumber();
			}
		}

		private object ReadObject()
		{
			var members = new Dictionary<string, object>();
			this.position++;
			if (!this.Accept('}'))
			{
				do
				{
					// After a comma a name must follow, so {"a":1,} fails in ReadString, which
					// expects a quote.
					this.SkipWhitespace();
					var name = this.ReadString();
					this.Expect(':');
					// A repeated name keeps its last value.
					members[name] = this.ReadValue();
				}
				while (this.Accept(','));
				this.Expect('}');
			}
			return this.factory.Create(members);
		}

		private object ReadArray()
		{
			var items = new List<object>();
			this.position++;
			if (!this.Accept(']'))
			{
				// In [1,] the ']' reaches ReadNumber and fails as a missing value.
				do
					items.Add(this.ReadValue());
				while (this.Accept(','));
				this.Expect(']');
			}
			return this.factory.Create(items);
		}

		private string ReadString()
		{
			if (!this.Skip('"'))
				throw this.Error("'\"'");

			var text = new StringBuilder();
			// The closing quote ends the loop; reaching the end of the text or a raw control
			// character first is reported as a missing quote.
			while (!this.Skip('"'))
			{
				if (this.position == this.json.Length || this.json[this.position] < ' ')
					throw this.Error("'\"'");

				var c = this.json[this.position++];
				if (c != '\\')
				{
					text.Append(c);
					continue;
				}

				// A backslash as the last character reads as '\0' and falls to the escape error.
				switch (this.position < this.json.Length ? this.json[this.position++] : '\0')
				{
					case '"':
						text.Append('"');
						break;
					case '\\':
						text.Append('\\');
						break;
					case '/':
						text.Append('/');
						break;
					case 'b':
						text.Append('\b');
						break;
					case 'f':
						text.Append('\f');
						break;
					case 'n':
						text.Append('\n');
						break;
					case 'r':
						text.Append('\r');
						break;
					case 't':
						text.Append('\t');
						break;
					case 'u':
						int code;
						if (this.position + 4 > this.json.Length || !int.TryParse(this.json.Substring(this.position, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
							throw this.Error("four hex digits");

						text.Append((char) code);
						this.position += 4;
						break;
					default:
						throw this.Error("an escape character");
				}
			}
			return text.ToString();
		}

		private JsonRawValue ReadLiteral()
		{
			foreach (var literal in Literals)
				if (string.CompareOrdinal(this.json, this.position, literal, 0, literal.Length) == 0)
				{
					this.position += literal.Length;
					return new JsonRawValue(literal);
				}

			throw this.Error("true, false or null");
		}

		/// <summary>
		/// Integers go to the smallest of int, long and ulong that holds them; fractions,
		/// exponents and larger integers go to double.
		/// </summary>
		private object ReadNumber()
		{
			var start = this.position;
			this.Skip('-');
			// A leading 0 takes no further digits: in "012" the number ends after the 0, and the 1
			// is left as unexpected text.
			if (!this.Skip('0') && this.SkipDigits() == 0)
				throw this.Error("a value");

			var integral = true;
			if (this.Skip('.'))
			{
				integral = false;
				if (this.SkipDigits() == 0)
					throw this.Error("a digit");
			}
			// "1e3" is not integral, so it becomes the double 1000.
			if (this.Skip('e') || this.Skip('E'))
			{
				integral = false;
				if (!this.Skip('+'))
					this.Skip('-');
				if (this.SkipDigits() == 0)
					throw this.Error("a digit");
			}

			var number = this.json.Substring(start, this.position - start);
			int small;
			long large;
			ulong unsigned;
			// "3000000000" exceeds int's 2147483647 but fits long; "18446744073709551615" fits
			// only ulong, which takes no sign.
			if (integral && int.TryParse(number, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out small))
				return this.factory.Create(small);
			if (integral && long.TryParse(number, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out large))
				return this.factory.Create(large);
			if (integral && ulong.TryParse(number, NumberStyles.None, CultureInfo.InvariantCulture, out unsigned))
				return this.factory.Create(unsigned);

			// Integers beyond ulong also come here and keep only double precision.
			return this.factory.Create(double.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture));
		}

		private int SkipDigits()
		{
			var start = this.position;
			while (this.position < this.json.Length && char.IsAsciiDigit(this.json[this.position]))
				this.position++;

			return this.position - start;
		}

		private void SkipWhitespace()
		{
			// Only space, tab, CR and LF are skipped.
			while (this.position < this.json.Length && " \t\r\n".IndexOf(this.json[this.position]) >= 0)
				this.position++;
		}

		private bool Skip(char c)
		{
			if (this.position == this.json.Length || this.json[this.position] != c)
				return false;

			this.position++;
			return true;
		}

		/// <summary>
		/// Skips whitespace, then the character if it comes next.
		/// </summary>
		private bool Accept(char c)
		{
			this.SkipWhitespace();
			return this.Skip(c);
		}

		private void Expect(char c)
		{
			if (!this.Accept(c))
				throw this.Error("'" + c + "'");
		}

		private FormatException Error(string expected)
		{
			// The position is where reading stopped, usually at the offending character.
			return new FormatException("Expected " + expected + " at position " + this.position + ".");
		}
	}
}
