/*
 * Supplies the functions of a scripting runtime as public static methods, most of them tagged with
 * a FunctionCategory of Math, String, WWDDE, Miscellaneous or System. Trigonometry works in
 * degrees: angles pass through NormalizeDegrees and the shared conversion constants, and angles on
 * the axes and diagonals return exact values. The string helpers use 1-based positions and often
 * return the input or an empty string for out-of-range arguments. Each DDE function stacks
 * disposable handle wrappers in nested using blocks (instance, string handles, then connection),
 * so every call opens and tears down its own conversation. The window, key and logging helpers
 * call user32, Windows Forms or a native runtime library directly, and the status functions return
 * fixed values.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Ellelix.Scripting;
using ElleLix.Scripting;
using ElleLix.QuickScript.Runtime;

namespace ElleLix.QuickScript
{
	/// <summary>
	/// Holds no instance state. The only shared data are the static replaceRegexChars pattern and
	/// the two degree conversion constants, so the functions can be called in any order.
	/// </summary>
	public class Functions
	{
	#region MATH FUNCTIONS

        [FunctionCategory("Math")]
		public static double Abs(double Number)
		{
			return System.Math.Abs(Number);
		}

        [FunctionCategory("Math")]
		public static double Sgn(double Number)
		{
			// NaN fails both comparisons and so yields 0, as do 0.0 and -0.0.
			return (Number > 0) ? 1 : 
				   (Number < 0) ? -1 : 0;
		}

        [FunctionCategory("Math")]
		public static double ArcCos(double Number)
		{
			// Math.Acos returns radians, which are converted to degrees: ArcCos(0) gives 90. An
			// input outside -1..1 gives NaN.
			return Functions.RadiansToDegrees( System.Math.Acos(Number) );
		}

        [FunctionCategory("Math")]
		public static double ArcSin(double Number)
		{
			return Functions.RadiansToDegrees( System.Math.Asin(Number) );
		}

        [FunctionCategory("Math")]
		public static double ArcTan(double Number)
		{
			// Math.Atan returns radians, so the degree result lies between -90 and 90. For
			// example, ArcTan(1) gives 45.
			return Functions.RadiansToDegrees( System.Math.Atan(Number) );
		}

        [FunctionCategory("Math")]
		public static double Sin(double Number)
		{
			// Reducing the angle into roughly 0..360 first lets the exact check below catch every
			// equivalent angle. For example, Sin(-180) becomes -180 + 360 = 180 and returns
			// exactly 0. Without this, the radian conversion of pi leaves a tiny non-zero sine.
			Number = NormalizeDegrees(Number) ;
			
			if (Number == 180.0)
				return 0.0 ;
			return System.Math.Sin( DegreesToRadians(Number) );
		}

        [FunctionCategory("Math")]
		public static double Cos(double Number)
		{
			Number = NormalizeDegrees(Number) ;

			// The cosine is exactly 0 at 90 and 270. For example, Cos(-90) normalizes to 270 and
			// returns 0.
			if (Number == 90.0 || Number == 270.0)
				return 0.0 ;
			return System.Math.Cos( DegreesToRadians(Number) );
		}

        [FunctionCategory("Math")]
		public static double Tan(double Number)
		{
			Number = NormalizeDegrees(Number) ;

			// Angles on the axes and diagonals are answered exactly: 90 gives +infinity, 270 gives
			// -infinity, 45 and 225 give 1, and 135 and 315 give -1. For example, Tan(-45)
			// normalizes to 315 and returns -1. Any other angle goes through Math.Tan.
			if (Number == 90.0)
				return double.PositiveInfinity ;
			if (Number == 180.0)
				return 0.0 ;
			if (Number == 270.0)
				return double.NegativeInfinity ;
			if (Number == 45.0)
				return 1.0 ;
			if (Number == 135.0)
				return -1.0 ;
			if (Number == 225.0)
				return 1.0 ;
			if (Number == 315.0)
				return -1.0 ;
			return System.Math.Tan(
				DegreesToRadians(Number) );
		}

        [FunctionCategory("Math")]
		public static double Exp(double Number)
		{
			// Math.Exp overflows to infinity for arguments above about 709.78, and that is turned
			// into an OverflowException. A NaN input still comes back as NaN.
			double r = System.Math.Exp(Number) ;
			if (double.IsInfinity(r))
				throw new OverflowException("Error: Parameter to Exp() too large, overflow");
			return r ;
		}

        [FunctionCategory("Math")]
		public static double Log(double Number)
		{
			// Zero gives -infinity, while a negative number gives NaN from Math.Log.
			if (Number == 0.0)
				return double.NegativeInfinity ;
			return System.Math.Log(Number) ;
		}

        [FunctionCategory("Math")]
		public static double Log10(double Number)
		{
			if (Number == 0.0)
				return double.NegativeInfinity ;
			return System.Math.Log10(Number) ;
		}

        [FunctionCategory("Math")]
		public static double LogN(double Number, int Base)
		{
			// The checks run in order, so a zero Number wins over the base checks: LogN(0, 1) is
			// -infinity. Base 1 gives +infinity and base 0 gives 0. Otherwise Math.Log(Number,
			// Base) runs, which gives NaN for a negative base.
			if (Number == 0.0)
				return double.NegativeInfinity ;
			if (Base == 1)
				return double.PositiveInfinity ;
			if (Base == 0)
				return 0.0 ;
			return System.Math.Log(Number, Base) ;
		}

        [FunctionCategory("Math")]
		public static double Pi()
		{
			return System.Math.PI;
		}

        [FunctionCategory("Math")]
		public static double Round(double Number, double precision)
		{
			// A zero precision returns 0 rather than dividing by zero.
			if (precision == 0)
				return 0.0 ;

			// Rounds the magnitude to the nearest multiple of precision, with halves going up, and
			// then the sign is restored. For example, Round(7, 5) gives (7 + 2.5) / 5 = 1.9,
			// floored to 1, so the result is 5. Round(-7.5, 5) gives (7.5 + 2.5) / 5 = 2, so the
			// result is -10: halves round away from zero.
			double result = System.Math.Floor((System.Math.Abs(Number) + (precision / 2)) / precision) * precision ;

			return (Number < 0) ? (result * -1) : result ;
		}

        [FunctionCategory("Math")]
		public static double Sqrt(double Number)
		{
			return System.Math.Sqrt(Number) ;
		}

        [FunctionCategory("Math")]
		public static double Trunc(double Number)
		{
			// Truncates toward zero, so Trunc(-2.7) is -2. By contrast, Int floors, so Int(-2.7)
			// is -3.
			return (Number >= 0) ? System.Math.Floor(Number) : System.Math.Ceiling(Number) ;
		}
		
        [FunctionCategory("Math")]
		public static double Int(double Number)
		{
			return System.Math.Floor(Number) ;
		}

	#endregion

	#region STRING FUNCTIONS

        [FunctionCategory("String")]
		public static string StringFromIntg(int Number, double Base)
		{
			// Base arrives as a double. Anything outside 2..36 falls back to decimal, and the
			// switch and digit arithmetic use its integer part.
			if (Base < 2 || Base > 36)
				Base = 10 ;

			switch ((int)Base)
				{
				// Convert.ToString handles these four bases. In bases 2, 8 and 16 a negative
				// number comes out as two's-complement digits (-1 in base 16 gives FFFFFFFF); in
				// base 10 it gets a minus sign. ToUpper makes hex digits uppercase.
				case 2: case 8: case 10: case 16:
					return Convert.ToString(Number, (int)Base).ToUpper() ;
				}

			// Other bases treat a negative number as its unsigned 32-bit value: -1 becomes
			// 0x100000000 - 1 = 4294967295.
			uint remaining = (uint)((Number < 0) ? (0x100000000L + Number) : Number);
			char[] digits = ("0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ").ToCharArray();			
			// Digits are produced least significant first and prepended. For example, 100 in base
			// 36: 100 % 36 = 28 gives S, 100 / 36 = 2 gives 2, so the result is 2S.
			String rdxStr = digits[remaining % (int)Base].ToString();
			while (remaining >= Base)
				{
				remaining /= (uint)Base;
				rdxStr = digits[remaining % (int)Base] + rdxStr;
				}
			return rdxStr;
		}

		/// <summary>
		/// Matches the regular expression metacharacters, which StringReplace prefixes with a
		/// backslash before building its pattern.
		/// </summary>
		public static Regex replaceRegexChars = new Regex(@"[\\\*\[\]\?\.\+\(\)\$\^\{\}\|]");


        [FunctionCategory("String")]
		public static string StringFromReal(double Number, int Precision, string Type)
		{				
			// A Type whose first letter is e or E selects exponent notation and keeps that
			// letter's case for the exponent marker. A null, empty or other Type gives
			// fixed-point. For example, 1234.5 with precision 2 and "E" gives 1.23E+003, and with
			// "f" gives 1234.50, using the current culture's decimal separator.
			char format = 'f';
			
			if (Type != null && Type.Length > 0)
				{
				char t = Char.ToLower(Type[0]);
				if (t == 'e')
					format = Type[0];
				}

			string fmt = "{0:" + format + Precision + "}" ;
			return String.Format(fmt, Number) ;
		}

        [FunctionCategory("String")]
		public static string StringFromTime(int SecsSince1_1_70, int StringType)
		{
			// The seconds are added to the 1970 epoch with no time zone conversion. Because the
			// count is an int, the reachable range is about 68 years either side of 1970.
			DateTime aTime = new DateTime(1970, 1, 1).AddSeconds(SecsSince1_1_70);
			return StringFromTime(aTime, StringType);
		}

        [FunctionCategory("String")]
		public static string StringFromTimeLocal(int SecsSince1_1_70, int StringType)
		{
			DateTime aTime = new DateTime(1970, 1, 1).AddSeconds(SecsSince1_1_70);
			// Converts the computed time with the current zone's ToLocalTime before formatting.
			// StringFromGMTTimeToLocal performs the same steps and gives the same result.
			return StringFromTime(TimeZone.CurrentTimeZone.ToLocalTime(aTime), StringType);
		}


        [FunctionCategory("String")]
		public static string WWStringFromTime(int SecsSince1_1_70, int StringType)
		{
			DateTime aTime = new DateTime(1970, 1, 1).AddSeconds(SecsSince1_1_70);
			// Passes the computed time through the current zone's ToUniversalTime before
			// formatting.
			return StringFromTime(TimeZone.CurrentTimeZone.ToUniversalTime(aTime), StringType);
		}

        [FunctionCategory("String")]
		public static string StringFromGMTTimeToLocal(int SecsSince1_1_70, int StringType)
		{
			DateTime aTime = new DateTime(1970, 1, 1).AddSeconds(SecsSince1_1_70);
			return StringFromTime(TimeZone.CurrentTimeZone.ToLocalTime(aTime), StringType);
		}

		/// <summary>
		/// Each StringType from 1 to 5 selects a fixed pattern. Type 2 uses a 12-hour clock with an
		/// AM/PM designator and type 3 a 24-hour clock; types 4 and 5 give the abbreviated and full
		/// weekday names. Any other type returns an empty string. Separators and names follow the
		/// current culture.
		/// </summary>
		private static string StringFromTime(DateTime time, int StringType)
		{
			string format ;

			switch (StringType)
				{
				case 1: format = "M/d/yy" ;				break ;
				case 2: format = "hh:mm:ss tt" ;		break ;
				case 3: format = "ddd MMM dd HH:mm:ss yyyy" ;		break ;
				case 4: format = "ddd" ;				break ;
				case 5: format = "dddd" ;				break ;
				default:
					return "" ;
				}

			return time.ToString(format) ;
		}

        [FunctionCategory("String")]
		public static int StringToIntg(string Text)
		{
			// Convert.ToInt32 rounds half to even, so "2.5" gives 2 and "3.5" gives 4. A value
			// beyond the int range throws OverflowException.
			return Convert.ToInt32(StringToReal(Text));
		}

        public static double StringToDouble(String s)
        {
            // Parsing is done by the C runtime's swscanf with %lf. As with scanf, leading numeric
            // text is read and the rest is ignored, so "12abc" gives 12.
            double val;

            try
            {
                Functions.swscanf(s, "%lf", out val);
            }
            catch (Exception)
            {
                // Any exception from the native call, for example the runtime library failing to
                // load, yields 0.0.
                val = 0.0;
            }

            return val;
        }

        /// <summary>
        /// Cdecl is required because swscanf is a variadic C function, which means the caller
        /// cleans up the stack.
        /// </summary>
        [System.Runtime.InteropServices.DllImport
            ("msvcr71", CharSet = System.Runtime.InteropServices.CharSet.Unicode,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        static extern void swscanf(String s, String format, out double n);

        [FunctionCategory("String")]
        public static double StringToReal(string Text)
        {
			return StringToDouble(Text) ;
		}
		
        [FunctionCategory("String")]
		public static string StringSpace(int NumSpaces)
		{
			// A non-positive count returns an empty string. Without this check, new String(' ', n)
			// would throw for a negative n.
			if (NumSpaces <= 0)
				return "" ;
			return new String(' ', NumSpaces) ;
		}

        [FunctionCategory("String")]
        public static string StringChar(int ASCII)
        {
			// The byte cast keeps only the low 8 bits, so 321 becomes 65 and gives "A". Codes
			// above 127 decode to "?" through ASCIIEncoding.
			Byte[] bytes = new Byte[1] ;
			bytes[0] = (Byte)ASCII ;

			return new ASCIIEncoding().GetString(bytes) ;
		}

        [FunctionCategory("String")]
		public static int StringASCII(string Char)
		{
			// An empty string returns 0. Only the first encoded byte is returned, and a non-ASCII
			// first character encodes as 63, the question mark.
			if (Char.Length <= 0)
				return 0 ;

			return new ASCIIEncoding().GetBytes(Char)[0] ;
		}

        [FunctionCategory("String")]
		public static string StringMid(string Text, int StartChar, int Chars)
		{
			// StartChar is 1-based. For example, ("abcdef", 2, 3) gives "bcd". When the span
			// reaches past the end, the tail from StartChar is returned instead: ("abcdef", 5, 4)
			// gives "ef". A StartChar below 1 is clamped to 1.
			if (StartChar > Text.Length)
				return "" ;

			if (StartChar < 1)
				StartChar = 1 ;

			if (StartChar + Chars > Text.Length)
				return Text.Substring(StartChar - 1) ;

			return Text.Substring(StartChar - 1, Chars) ;
		}

        [FunctionCategory("String")]
		public static string StringReplace(string Text, string SearchFor, string ReplaceWith,
						  bool CaseSens, int NumToReplace, bool MatchWholeWords)
		{
			try
				{
					// escape any special characters in the search text
					string pattern = replaceRegexChars.Replace(SearchFor, @"\$0");
			
					// The word-boundary anchors stop a match inside a longer word: "cat" then no
					// longer matches in "concatenate".
					if (MatchWholeWords)
						pattern = @"\b" + pattern + @"\b" ;

					Regex searcher = new Regex(
									 pattern,
									 CaseSens ? RegexOptions.None : RegexOptions.IgnoreCase) ;

					// NumToReplace is the Regex.Replace count, where -1 replaces every match. A
					// dollar sign in the replacement is doubled so that it stays literal.
					return searcher.Replace(Text, ReplaceWith.Replace("$", "$$"), NumToReplace) ;	
				}
			catch (Exception)
				{
					// A null argument returns the text unchanged.
					return Text ;
				}
		}

        [FunctionCategory("String")]
		public static string StringTrim(string Text, int TrimType)
		{
			switch (TrimType)
			{
				// Type 1 trims leading whitespace and type 2 trailing whitespace. Type 3 trims
				// both ends and collapses each inner whitespace run to one space, so "  a \t b "
				// becomes "a b". Any other type returns the text unchanged.
				case 1: return Text.TrimStart() ;
				case 2: return Text.TrimEnd() ;
				case 3: return System.Text.RegularExpressions.Regex.Replace(Text.Trim(), "[\\s]+", " ") ;
				default:
					return Text ;
			}
		}

        [FunctionCategory("String")]
		public static int StringInString(string Text, string SearchFor,
							int StartPos, bool CaseSens)
		{
			// Both StartPos and the result are 1-based. A StartPos outside 1..Length returns 0,
			// and a miss also returns 0 because IndexOf's -1 plus 1 is 0. For example, ("hello",
			// "l", 1, true) gives 2 + 1 = 3. The case-insensitive branch lowercases both strings
			// before searching.
			return (StartPos < 1 || StartPos > Text.Length) ? 0 
				: 1 + ((CaseSens) ? Text.IndexOf(SearchFor, StartPos - 1) 
									: Text.ToLower().IndexOf(SearchFor.ToLower(), StartPos - 1) );
		}

        [FunctionCategory("String")]
		public static string StringRight(string Text, int Chars)
		{
			// A count outside 1..Length, including 0 or a negative number, returns the whole text.
			// For example, StringRight("abcdef", 2) gives "ef" and StringRight("abc", 0) gives
			// "abc".
			return (Chars >= 1 && Chars <= Text.Length) ?
				Text.Substring(Text.Length - Chars, Chars) : Text ;
		}
		
        [FunctionCategory("String")]
		public static string StringLeft(string Text, int Chars)
		{
			// Uses the same range rule as StringRight: StringLeft("abcdef", 2) gives "ab", and an
			// out-of-range count returns the text unchanged.
			return (Chars >= 1 && Chars <= Text.Length) ?
				Text.Substring(0, Chars) : Text ;
		}

        [FunctionCategory("String")]
		public static int StringLen(string Text)
		{
			return Text.Length ;
		}

        [FunctionCategory("String")]
		public static string StringLower(string Text)
		{
			return Text.ToLower() ;
		}

        [FunctionCategory("String")]
		public static string StringUpper(string Text)
		{
			return Text.ToUpper() ;
		}

        [FunctionCategory("String")]
		public static string DText(bool Discrete, string OnMsg, string OffMsg)
		{
			return Discrete ? OnMsg : OffMsg ;
		}

        [FunctionCategory("String")]
		public static string Text(double Number, string Format)
		{
			try
				{
				// Format is a .NET numeric format string: (3.14159, "0.00") gives 3.14 in the
				// current culture. An invalid format throws FormatException, which is turned into
				// an empty string.
				return Number.ToString(Format) ;
				}
			catch (Exception)
				{
				return "" ;
				}
		}

        [FunctionCategory("String")]
		public static bool StringTest(string Text, int TestType)
		{
			// Only the first character is tested, and an empty string fails every test type.
			if (Text.Length == 0)
				return false ;

			char c = Text[0] ;

			switch (TestType)
				{
				case 1: return Char.IsLetterOrDigit(c) ;
				case 2: return Char.IsDigit(c) ;
				case 3: return Char.IsLetter(c) ;
				case 4: return Char.IsUpper(c) ;
				case 5: return Char.IsLower(c) ;

				// Type 8 passes a first character that is a digit or one of A-F or a-f. IndexOfAny
				// returning 0 means the first hex letter sits at position 0.
				case 8: return Char.IsDigit(c) || Text.IndexOfAny("ABCDEFabcdef".ToCharArray()) == 0 ;
				case 10: return Char.IsControl(c) ;
				case 11: return Char.IsWhiteSpace(c) ;
				default:
					break ;
				}

			// Types 6, 7 and 9 test the code of the first character, so a non-ASCII character
			// passes none of them.
			int ascii = c ;

			switch (TestType)
				{
				// Types 6, 7 and 9 test the first character's code. Type 6 passes codes 33..126
				// outside the listed gaps, which exclude 37, digits 48..57, and letters 65..90 and
				// 97..122.
				case 6:		return	(ascii >= 33 && ascii <= 36) ||
									(ascii >= 38 && ascii <= 47) ||
									(ascii >= 58 && ascii <= 64) ||
									(ascii >= 91 && ascii <= 96) ||
									(ascii >= 123 && ascii <= 126) ;
				// Type 7 passes any code from 0 to 127.
				case 7:		return	ascii >= 0 && ascii <= 127 ;

				// Type 9 passes the printable range 32..126, space included.
				case 9:		return	ascii >= 32 && ascii <= 126 ;

				default:
					break ;
				}

			// A TestType not handled by either switch returns false.
			return false ;
		}

        [FunctionCategory("String")]
		public static int StringCompare(string Text1, string Text2)
		{
			// The comparison is culture-sensitive and returns a negative, zero or positive number,
			// not necessarily -1 or 1.
			return String.Compare(Text1, Text2) ;
		}

        [FunctionCategory("String")]
		public static int StringCompareNoCase(string Text1, string Text2)
		{
			return String.Compare(Text1, Text2, true) ;
		}

	#endregion
	
	#region DDE FUNCTIONS

	/// <summary>
	/// This is the Windows clipboard format for UTF-16 text, used for every DDE transaction below.
	/// </summary>
	private const uint CF_UNICODETEXT   = 13;
	/// <summary>
	/// This is the code page that makes DdeCreateStringHandle read its string argument as UTF-16.
	/// </summary>
	private const int CP_WINUNICODE     = 1200;


	/// <summary>
	/// Wraps a raw DDE handle, and the implicit conversion lets an instance be passed straight to
	/// the user32 imports. Open is true for a non-zero handle.
	/// </summary>
	private class Handle
		{
		protected Handle(uint h) { RawHandle = h; }
		public static implicit operator uint (Handle o) { return o.RawHandle; }
		private readonly uint RawHandle;
		public bool Open { get { return RawHandle != 0; } }
		}

	private class DdeInstance : Handle, IDisposable
		{
		/// <summary>
		/// The base constructor receives the handle created in GetHandle, and Dispose releases it
		/// with DdeUninitialize. This object must therefore outlive every string and connection
		/// made from it.
		/// </summary>
		public DdeInstance() : base(GetHandle()) { }

		[System.Runtime.InteropServices.DllImport("user32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern uint DdeInitialize(
			ref uint                    inst, 
			DdeDelegate                 callback, 
			uint                        cmd, 
			uint                        res);

		[System.Runtime.InteropServices.DllImport("user32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern uint DdeUninitialize(uint inst);

		private delegate int DdeDelegate(
            uint                        type,
			uint                        fmt,
			uint                        hConv,
			uint                        s1,
			uint                        s2,
			uint                        hData,
			uint                        data1,
			uint                        data2);
		
		/// <summary>
		/// Every transaction notification returns 0. The callback exists because DdeInitialize
		/// requires one.
		/// </summary>
		private static int DDECallback(
        uint                        type,
		uint                        fmt,
		uint                        hConv,
		uint                        s1,
		uint                        s2,
		uint                        hData,
		uint                        data1,
		uint                        data2
        )
		{
		return 0;
		}

		/// <summary>
		/// Keeping the delegate in a static field stops the garbage collector from reclaiming it
		/// while native code still holds the callback pointer.
		/// </summary>
		private static DdeDelegate MyDdeCallback = new DdeDelegate(DDECallback);


		public void Dispose()
		{
		DdeUninitialize(this);
		}

		private static uint GetHandle()
		{
			uint inst = 0;
			// The handle is the value written back through ref. The return code of DdeInitialize
			// is not examined.
			DdeInitialize(ref inst, MyDdeCallback, 0x10, 0);

			return inst;
		}
    }

	private class DdeString : Handle, IDisposable
		{
		private readonly DdeInstance DdeInstance;

		[System.Runtime.InteropServices.DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern uint DdeCreateStringHandle(
            uint                        ddeInstance,
			string                      s,
			int                         codePage);

		[System.Runtime.InteropServices.DllImport("user32")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern int DdeFreeStringHandle(
            uint                        ddeInstance,
			uint                        handle);


		/// <summary>
		/// A null string is registered as an empty string. The instance is kept so that Dispose
		/// frees the handle against the same instance that created it.
		/// </summary>
		public DdeString(DdeInstance ddeInstance, string s)
			: base(DdeCreateStringHandle(ddeInstance, (s != null) ? s : "", CP_WINUNICODE))
			{
			this.DdeInstance = ddeInstance;
			}

		public void Dispose()
			{
			DdeFreeStringHandle(DdeInstance, this);
			}
		}

	private class DdeConnection : Handle, IDisposable
		{
		// Constructor...
		public DdeConnection(DdeInstance ddeInstance, DdeString application, DdeString topic)
			: base(DdeConnect(ddeInstance, application, topic, 0))
			{
			}
		[System.Runtime.InteropServices.DllImport("user32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern uint DdeConnect(
            uint                        inst,
			uint                        app,
			uint                        topic,
			int                         context);

		[System.Runtime.InteropServices.DllImport("user32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern uint DdeDisconnect(
            uint                        hConv);

		public void Dispose()
			{
			if (Open)
				DdeDisconnect(this);
			}
		}


	[System.Runtime.InteropServices.DllImport("user32.dll")]
      [System.Security.SuppressUnmanagedCodeSecurity]
       private static extern uint DdeGetLastError(uint idInst);

	/// <summary>
	/// When dst is null and max is 0, the call returns the data size in bytes. WWRequest relies on
	/// this to size its buffer.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
      [System.Security.SuppressUnmanagedCodeSecurity]
       private static extern uint DdeGetData(uint hData, 
								[System.Runtime.InteropServices.Out] char [] dst, 
								uint max, 
								uint off
								);

    [System.Runtime.InteropServices.DllImport("user32", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
     [System.Security.SuppressUnmanagedCodeSecurity]
        private static extern uint DdeClientTransaction(
            String                      command,
			int                         cbData,
			uint                        hConv,
			uint                        item,
			uint                        fmt,
			uint                        type,
			uint                        timeOut,
			uint                        result);

        /// <summary>
        /// The using blocks dispose in reverse order: the connection closes first, then the string
        /// handles are freed, and the instance is uninitialized last. Returns 1 when data arrives,
        /// 0 when the last DDE error equals 0x4001, and -1 in all other cases, including a failed
        /// connection.
        /// </summary>
        [FunctionCategory("WWDDE")]
        public static int WWRequest(string Application, string Topic, 
								string Item, ExternalReference Attribute)
		{
			using(DdeInstance ddeInstance = new DdeInstance())
				using(DdeString application = new DdeString(ddeInstance, Application))
				using(DdeString topic = new DdeString(ddeInstance, Topic))
				using(DdeString item = new DdeString(ddeInstance, Item))
				using(DdeConnection connection = new DdeConnection(ddeInstance, application, topic))
					{
					if (connection.Open)
						{
						// Synchronous request with a 5000 ms timeout. A zero result means no data
						// came back.
						uint hResult = DdeClientTransaction(
											null, 0, connection, item, CF_UNICODETEXT, 0x20B0, 5000, 0) ;
						if (hResult != 0)
							{
							// The size is in bytes, so it is divided by 2 to get UTF-16
							// characters. For example, "42\r\n" plus its terminator is 10 bytes,
							// which makes 5 chars. The last char (the terminator) is dropped, and
							// the trailing newline characters are trimmed to give "42".
							uint size = DdeGetData(hResult, null, 0, 0) ;
							if (size > 0)
								{
								char[] dst = new char [size / sizeof(char)];
								DdeGetData(hResult, dst, size, 0);
								Attribute.Value = new String(dst, 0, dst.Length - 1).TrimEnd(new Char[]{'\n','\r'});
								return 1;
								}
							}
						else if (DdeGetLastError(ddeInstance) == 0x4001)
							return 0 ;
						}
					}
			return -1 ;
		}

    [FunctionCategory("WWDDE")]
    public static void WWPoke(String Application, String Topic, String Item, String Value)
		{ 
		// The byte count is 2 * (Length + 1) because UTF-16 uses two bytes per character, plus one
		// more character for the terminating null. For example, "on" gives 6. The transaction
		// result is discarded.
		using(DdeInstance ddeInstance = new DdeInstance())
			using(DdeString application = new DdeString(ddeInstance, Application))
			using(DdeString topic = new DdeString(ddeInstance, Topic))
			using(DdeString item = new DdeString(ddeInstance, Item))
			using(DdeConnection connection = new DdeConnection(ddeInstance, application, topic))
				DdeClientTransaction(Value, 2 * (Value.Length + 1), connection, item, CF_UNICODETEXT, 0x4090, 10000, 0);
		}
   
    [FunctionCategory("WWDDE")]
    public static void WWExecute(String Application, String Topic, String Command)
		{ 
		using(DdeInstance ddeInstance = new DdeInstance())
			using(DdeString application = new DdeString(ddeInstance, Application))
			using(DdeString topic = new DdeString(ddeInstance, Topic))
			using(DdeConnection connection = new DdeConnection(ddeInstance, application, topic))
				{
				// A null command is replaced by an empty string so that the length arithmetic
				// works. The item handle is 0 because an execute transaction names no item.
				Command = (Command == null) ? "" : Command ;
				DdeClientTransaction(Command, 2*(Command.Length+1), connection, 0, CF_UNICODETEXT, 0x4050, 10000, 0);
				}
		}

	#endregion

	#region MISCELLANEOUS

        [FunctionCategory("Miscellaneous")]
        public static double DateTimeGMT()
		{
			// Returns fractional days since 1970 in UTC: 12 hours after the epoch gives 0.5.
			return (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalDays ;
		}

        [System.Runtime.InteropServices.DllImport
            ("ScriptRuntime.dll", EntryPoint = "LogMessage", CharSet = System.Runtime.InteropServices.CharSet.Unicode,
            CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
        [System.Security.SuppressUnmanagedCodeSecurity]
        static extern void InternalLogMessage(String msg);

        [FunctionCategory("Miscellaneous")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static void LogMessage(string msg)
		{
            // Each percent sign is doubled before the native call, so "50%" is passed as "50%%".
            InternalLogMessage(msg.Replace("%", "%%"));
        }  

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int FindWindowW(int notUsed,
                 [System.Runtime.InteropServices.MarshalAs(
                    System.Runtime.InteropServices.UnmanagedType.LPWStr)]
                    string windowName);


        [FunctionCategory("Miscellaneous")]
        public static void ActivateApp(string TaskName)
        {
            // A class argument of 0 makes FindWindowW match on the window title alone. When no
            // window is found, a warning is logged and nothing is activated.
            int hWnd = Functions.FindWindowW(0, TaskName);

            if (hWnd == 0)
            {
                Logger.LogWarning("ActivateApp: Could not find '" + TaskName + "'");
                return;
            }
            Functions.SetForegroundWindow(hWnd);
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int SetForegroundWindow(int hWnd);

        [FunctionCategory("Miscellaneous")]
        public static void WWControl(string AppTitle, string ControlType)
        {
            // ControlType is compared case-insensitively. Close sends a message to the window, and
            // the other three names call ShowWindow with the show command paired with each one.
            // Any other name does nothing.
            int hWnd = Functions.FindWindowW(0, AppTitle);

            if (String.Compare(ControlType, "Close", true) == 0)
                Functions.SendMessage(hWnd, 0x0010, 0, 0);

            else if (String.Compare(ControlType, "Minimize", true) == 0)
                Functions.ShowWindow(hWnd, 6);

            else if (String.Compare(ControlType, "Maximize", true) == 0)
                Functions.ShowWindow(hWnd, 3);

            else if (String.Compare(ControlType, "Restore", true) == 0)
                Functions.ShowWindow(hWnd, 9);
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int ShowWindow(int hWnd, int nCmdShow);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        [System.Security.SuppressUnmanagedCodeSecurity]
        public static extern int SendMessage(int hWnd, int message, int wParam, int lParam);

        [FunctionCategory("Miscellaneous")]
        public static void SendKeys(string KeySequence)
        {
            // Uses Windows Forms SendKeys syntax and waits until the keystrokes have been
            // processed by the active application.
            System.Windows.Forms.SendKeys.SendWait(KeySequence);
        }






        ////////// entries for script validity checking at runtime

        [FunctionCategory("Miscellaneous")]
        public static bool IsGood(ExternalReference Attribute1, params ExternalReference[] Attributes)
        {
            // Each status test returns true whatever the arguments. The params array lets scripts
            // pass one or more references.
            return true;
        }

        [FunctionCategory("Miscellaneous")]
        public static bool IsUncertain(ExternalReference Attribute1, params ExternalReference[] Attributes)
        {
            return true;
        }

        [FunctionCategory("Miscellaneous")]
        public static bool IsUsable(ExternalReference Attribute1, params ExternalReference[] Attributes)
        {
            return true;
        }

        [FunctionCategory("Miscellaneous")]
        public static bool IsInitializing(ExternalReference Attribute1, params ExternalReference[] Attributes)
        {
            return true;
        }

        [FunctionCategory("Miscellaneous")]
        public static bool IsBad(ExternalReference Attribute1, params ExternalReference[] Attributes)
        {
            return true;
        }

        [FunctionCategory("Miscellaneous")]
        public static MxStatus WriteStatus(ExternalReference Attribute)
        {
            // Always reports success without looking at the attribute.
            return MxStatus.MxStatusSuccess;
        }

        /// <summary>
        /// This and the other Set functions have empty bodies, so calling them changes nothing.
        /// </summary>
        [FunctionCategory("Miscellaneous")]
        public static void SetGood(ExternalReference Attribute)
        {
        }

        [FunctionCategory("Miscellaneous")]
        public static void SetUncertain(ExternalReference Attribute)
        {
        }

        [FunctionCategory("Miscellaneous")]
        public static void SetInitializing(ExternalReference Attribute)
        {
        }

        [FunctionCategory("Miscellaneous")]
        public static void SetBad(ExternalReference Attribute)
        {
        }

        #endregion //MISCELLANEOUS

        #region System

        [FunctionCategory("System")]
        public static DateTime Now()
        {
            // Returns local time, unlike DateTimeGMT, which works from UTC.
            return System.DateTime.Now;
        }

        public static double DegreesToRadians(double degrees)
        {
            // Multiplies by pi / 180, so 180 becomes pi.
            return degrees * degreeInRadians;
        }

        public static double RadiansToDegrees(double radians)
        {
            return radians * radiansInDegrees;
        }

        private static double NormalizeDegrees(double degrees)
        {
            // The % operator keeps the sign, so negative angles are shifted up by 360. For
            // example, -90 gives 270 and 450 gives 90.
            degrees %= 360.0;
            if (degrees < 0)
                return 360 + degrees;
            else
                return degrees;
        }
        /// <summary>
        /// This function supports creating a COM object using its ProgID only.
        /// </summary>
        /// <param name="ProgId">ProgId of the object to be created</param>
        [FunctionCategory("System")]
        public static object CreateObject(String ProgId)
        {
            // GetTypeFromProgID returns null for an unknown ProgID, and CreateInstance then throws
            // ArgumentNullException.
            return System.Activator.CreateInstance(System.Type.GetTypeFromProgID(ProgId));
        }
       
        #endregion

        /// <summary>
        /// One degree in radians is about 0.0174533, and one radian in degrees is about 57.2958.
        /// </summary>
        private const double degreeInRadians = System.Math.PI / 180.0;
        private const double radiansInDegrees = 180.0 / System.Math.PI;
	}

}
