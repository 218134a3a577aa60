/*
 * Checks the script functions' results for fixed inputs. The groups are degree trigonometry,
 * exponent and logarithm edge cases, rounding, radix and real-number formatting, and 1-based text
 * functions. Pattern replacement, trimming, character tests and time formatting follow, then the
 * category attribute read back from each function by reflection. The constructor fixes the thread
 * culture to en-US, so decimal points and date text are the same on every machine.
 */
using System;
using System.Globalization;
using System.Threading;
using ElleLix.QuickScript;
using Ellelix.Scripting;
using Xunit;

namespace CymeTix.Tests
{
	public class FunctionsTests
	{
		public FunctionsTests()
		{
			// xUnit creates a new instance for each test, so every test runs under en-US. "3.14"
			// and "1/1/70" depend on this.
			Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
		}

		[Fact]
		public void TrigonometryInDegreesGivesExactValuesAtTheTurns()
		{
			// 540 degrees is 3 × 180, and exactly 0 is expected rather than the small residue that
			// Math.Sin(3π) gives.
			Assert.Equal(0.0, Functions.Sin(540));
			Assert.Equal(0.0, Functions.Cos(90));
			Assert.Equal(0.0, Functions.Cos(-90));
			Assert.Equal(1.0, Functions.Tan(45));
			Assert.Equal(-1.0, Functions.Tan(-45));
			// A tangent at ±90 degrees is expected to give an infinity of matching sign rather
			// than a huge finite value.
			Assert.Equal(double.PositiveInfinity, Functions.Tan(90));
			Assert.Equal(double.NegativeInfinity, Functions.Tan(-90));
			// The last argument is the precision in decimal places.
			Assert.Equal(0.5, Functions.Sin(30), 12);
			Assert.Equal(30.0, Functions.ArcSin(0.5), 12);
		}

		[Fact]
		public void ExpThrowsOnOverflow()
		{
			Assert.Equal(1.0, Functions.Exp(0));
			// e^710 exceeds double.MaxValue (ln of it is about 709.78), and an exception is
			// expected instead of infinity.
			Assert.Throws<OverflowException>(() => Functions.Exp(710));
		}

		[Fact]
		public void LogarithmsAnswerTheirSpecialCases()
		{
			Assert.Equal(double.NegativeInfinity, Functions.Log(0));
			Assert.True(double.IsNaN(Functions.Log(-1)));
			Assert.Equal(double.NegativeInfinity, Functions.Log10(0));
			Assert.Equal(2.0, Functions.Log10(100));
			Assert.Equal(double.NegativeInfinity, Functions.LogN(0, 2));
			// Base 1 is expected to give +infinity and base 0 to give 0. log base 2 of 8 = 3.
			Assert.Equal(double.PositiveInfinity, Functions.LogN(8, 1));
			Assert.Equal(0.0, Functions.LogN(8, 0));
			Assert.Equal(3.0, Functions.LogN(8, 2), 12);
		}

		[Fact]
		public void RoundTruncAndIntTreatTheSignApart()
		{
			// -2.5 to a multiple of 1 rounds away from zero to -3. 2.3 to a multiple of 0.5 gives
			// 2.5, and a multiple of 0 gives 0.
			Assert.Equal(-3.0, Functions.Round(-2.5, 1));
			Assert.Equal(2.5, Functions.Round(2.3, 0.5));
			Assert.Equal(0.0, Functions.Round(7, 0));
			// Trunc goes toward zero (-2.7 → -2), while Int goes toward negative infinity (-2.7 →
			// -3).
			Assert.Equal(-2.0, Functions.Trunc(-2.7));
			Assert.Equal(2.0, Functions.Trunc(2.7));
			Assert.Equal(-3.0, Functions.Int(-2.7));
			Assert.Equal(-1.0, Functions.Sgn(-0.5));
			Assert.Equal(0.0, Functions.Sgn(0));
			Assert.Equal(3.0, Functions.Sqrt(9));
		}

		[Fact]
		public void StringFromIntgWritesAnyRadix()
		{
			Assert.Equal("FF", Functions.StringFromIntg(255, 16));
			// 1295 = 35 × 36 + 35, so both base-36 digits are Z.
			Assert.Equal("ZZ", Functions.StringFromIntg(1295, 36));
			// -1 is written as its 32-bit unsigned value 4294967295, which is FFFFFFFF in hex and
			// 1Z141Z3 in base 36.
			Assert.Equal("FFFFFFFF", Functions.StringFromIntg(-1, 16));
			Assert.Equal("1Z141Z3", Functions.StringFromIntg(-1, 36));
			// Radixes outside 2 to 36 are expected to fall back to decimal.
			Assert.Equal("255", Functions.StringFromIntg(255, 1));
			Assert.Equal("255", Functions.StringFromIntg(255, 37));
		}

		[Fact]
		public void StringFromRealTakesFixedOrExponentFormat()
		{
			Assert.Equal("3.14", Functions.StringFromReal(3.14159, 2, "f"));
			// Any format other than e or E gives fixed notation. Exponent form shows the given
			// number of decimals and a signed three-digit exponent.
			Assert.Equal("3.14", Functions.StringFromReal(3.14159, 2, "x"));
			Assert.Equal("1.23E+003", Functions.StringFromReal(1234.5, 2, "E"));
			Assert.Equal("1.23e+003", Functions.StringFromReal(1234.5, 2, "e"));
		}

		[Fact]
		public void TextFunctionsCountFromOneAndAnswerOutOfRange()
		{
			// Positions count from 1. Start 0 is treated as 1, a count past the end is clipped,
			// and a start past the end gives "".
			Assert.Equal("ell", Functions.StringMid("Hello", 2, 3));
			Assert.Equal("He", Functions.StringMid("Hello", 0, 2));
			Assert.Equal("lo", Functions.StringMid("Hello", 4, 10));
			Assert.Equal("", Functions.StringMid("Hello", 6, 1));
			// The search starts at the 4th character and answers the 1-based position 6. The
			// fourth argument false ignores case, and start 0 gives 0.
			Assert.Equal(6, Functions.StringInString("abcabc", "c", 4, true));
			Assert.Equal(3, Functions.StringInString("abc", "C", 1, false));
			Assert.Equal(0, Functions.StringInString("abc", "C", 1, true));
			Assert.Equal(0, Functions.StringInString("abc", "a", 0, true));
			Assert.Equal("ab", Functions.StringLeft("abc", 2));
			Assert.Equal("bc", Functions.StringRight("abc", 2));
			// A count beyond the length gives the whole string, and StringLeft with 0 does too.
			Assert.Equal("abc", Functions.StringRight("abc", 4));
			Assert.Equal("abc", Functions.StringLeft("abc", 0));
			Assert.Equal("   ", Functions.StringSpace(3));
			Assert.Equal("", Functions.StringSpace(-1));
			// 321 - 256 = 65, so only the low byte of the code is expected to count.
			Assert.Equal("A", Functions.StringChar(321));
			Assert.Equal(65, Functions.StringASCII("AB"));
			Assert.Equal(0, Functions.StringASCII(""));
			// A character outside ASCII is expected to give 63, the code of '?'.
			Assert.Equal(63, Functions.StringASCII("é"));
		}

		[Fact]
		public void StringReplaceEscapesItsPatternAndCountsReplacements()
		{
			// The pattern is matched literally, so * ( and . are not regex operators. A count of 1
			// replaces only the first match and -1 replaces all. The last argument true matches
			// whole words only, so "cat" is left alone. The replacement "$$" stays literal.
			Assert.Equal("x a*b", Functions.StringReplace("a*b a*b", "a*b", "x", true, 1, false));
			Assert.Equal("x x", Functions.StringReplace("A*B a*b", "a*b", "x", false, -1, false));
			Assert.Equal("cat x", Functions.StringReplace("cat at", "at", "x", true, -1, true));
			Assert.Equal("axb", Functions.StringReplace("a(b", "(", "x", true, -1, false));
			Assert.Equal("axb", Functions.StringReplace("a.b", ".", "x", true, -1, false));
			Assert.Equal("1 $$", Functions.StringReplace("1 EUR", "EUR", "$$", true, -1, false));
		}

		[Fact]
		public void TrimTestAndCompareFunctions()
		{
			// Type 1 trims leading spaces and type 2 trailing ones. Type 3 trims both ends and
			// collapses inner whitespace runs to one space, and type 4 leaves the text unchanged.
			Assert.Equal("a  ", Functions.StringTrim("  a  ", 1));
			Assert.Equal("  a", Functions.StringTrim("  a  ", 2));
			Assert.Equal("a b", Functions.StringTrim(" a \t  b ", 3));
			Assert.Equal(" a ", Functions.StringTrim(" a ", 4));
			Assert.True(Functions.StringTest("7x", 2));
			Assert.True(Functions.StringTest("b", 8));
			Assert.False(Functions.StringTest("gb", 8));
			Assert.True(Functions.StringTest("!", 6));
			Assert.False(Functions.StringTest("%", 6));
			Assert.True(Functions.StringTest("~", 9));
			// An empty string and a test type of 12 are both expected to give false.
			Assert.False(Functions.StringTest("", 1));
			Assert.False(Functions.StringTest("a", 12));
			Assert.Equal("ON", Functions.DText(true, "ON", "OFF"));
			// The format is a .NET custom numeric format, rounding to two decimals.
			Assert.Equal("3.14", Functions.Text(3.14159, "0.00"));
			Assert.Equal("ABC", Functions.StringUpper("aBc"));
			Assert.Equal(3, Functions.StringLen("abc"));
			Assert.True(Functions.StringCompare("a", "b") < 0);
			Assert.Equal(0, Functions.StringCompareNoCase("ABC", "abc"));
		}

		[Fact]
		public void StringFromTimeWritesTypesOneToFive()
		{
			// 46805 seconds after the Unix epoch is 13:00:05 UTC on Thursday 1 January 1970. Types
			// 1 to 5 give date, 12-hour time, full form, short weekday and long weekday. Type 6
			// gives "".
			int secs = 13 * 3600 + 5;
			Assert.Equal("1/1/70", Functions.StringFromTime(secs, 1));
			Assert.Equal("01:00:05 PM", Functions.StringFromTime(secs, 2));
			Assert.Equal("Thu Jan 01 13:00:05 1970", Functions.StringFromTime(secs, 3));
			Assert.Equal("Thu", Functions.StringFromTime(secs, 4));
			Assert.Equal("Thursday", Functions.StringFromTime(secs, 5));
			Assert.Equal("", Functions.StringFromTime(secs, 6));
			// Tokyo is UTC+9, so local time is 22:00:05.
			Assert.Equal("Thu Jan 01 22:00:05 1970", InTimeZone("Asia/Tokyo", () => Functions.StringFromTimeLocal(secs, 3)));
		}

		private static string InTimeZone(string zone, Func<string> format)
		{
			string saved = Environment.GetEnvironmentVariable("TZ");
			// On Unix the runtime reads TZ to find the local time zone. Clearing cached culture
			// data also drops the cached local zone, so the new TZ takes effect.
			Environment.SetEnvironmentVariable("TZ", zone);
			CultureInfo.CurrentCulture.ClearCachedData();
			try
			{
				return format();
			}
			finally
			{
				// If TZ was unset, saved is null, and setting null removes the variable again.
				Environment.SetEnvironmentVariable("TZ", saved);
				CultureInfo.CurrentCulture.ClearCachedData();
			}
		}

		[Fact]
		public void EachFunctionReadsBackItsCategory()
		{
			Assert.Equal("Math", Category("Sin"));
			Assert.Equal("String", Category("StringMid"));
			Assert.Equal("WWDDE", Category("WWRequest"));
			Assert.Equal("Miscellaneous", Category("LogMessage"));
			Assert.Equal("System", Category("CreateObject"));
			// StringToDouble carries no category attribute at all.
			Assert.Empty(typeof(Functions).GetMethod("StringToDouble").GetCustomAttributes(typeof(FunctionCategoryAttribute), false));
		}

		private static string Category(string function)
		{
			object[] categories = typeof(Functions).GetMethod(function).GetCustomAttributes(typeof(FunctionCategoryAttribute), false);
			// Assert.Single fails unless exactly one attribute is present. Its ToString is
			// expected to give the category name.
			return Assert.Single(categories).ToString();
		}
	}
}
