/*
 * Holds build and branding strings as compile-time constants on a sealed class, so callers read
 * them through the type name without creating an instance.
 */
namespace CymeTix 
{
    internal sealed class Versioning
    {
	   public const string Company       = "Northwind Automation Corp.";
	   public const string Product       = "$(ProductName)";
	   public const string Copyright     = "(c) 2003 Northwind Automation Corp.";
	   public const string Trademark     = "Fabrikam and ElleLix are trademarks of Northwind Automation Corp.";
	   public const string Configuration = "Release";
	   public const string BuildNumber   = "2683";
	   public const string BuildMaintenanceNumber = "0111";
        /// <summary>
        /// The private constructor keeps the class from being instantiated, since it only exposes
        /// constants.
        /// </summary>
        private Versioning() {}
    }
}
