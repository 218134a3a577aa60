/*
 * Holds build version details as string constants on a sealed class whose private constructor
 * blocks instances, so callers read them only through the type name.
 */
namespace CymeTix
{
	/// <summary>
	/// Build version information.
	/// </summary>
	sealed class Versioning
	{
		public const string Company = "Northwind Controls Ltd.";
		public const string Product = "";
		public const string Copyright = "(c) 2007 Northwind Controls Ltd.";
		public const string Trademark = "Fabrikam and ElleLix are trademarks of Northwind Controls Ltd.";
		public const string Configuration = "Release";


		/// <summary>
		/// Because these are const, their values are compiled into any referencing assembly, which
		/// must be rebuilt to pick up a change.
		/// </summary>
		public const string BuildNumber = "0170";
		public const string BuildMaintenanceNumber = "0009";

		private Versioning()
		{
		}
	}
}
