using System.Globalization;

namespace GUI3D
{
	public static class StringUtil
	{
		/// <summary>With thousands separated by commas: 1234567 gives "1,234,567".</summary>
		public static string FormatNumbers(int n)
		{
			return n.ToString("#,0", CultureInfo.InvariantCulture);
		}
	}
}
