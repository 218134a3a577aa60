/*
 * Holds compile-time string constants that identify the component and its build, grouped in two
 * sealed classes whose private constructors stop anyone creating instances.
 */
using System;

namespace CymeTix
{
	/// <summary>
	///AssemblyInfo Version  
	/// </summary>
	/// 
  public sealed class ComponentVersioning
  {

		private ComponentVersioning()
		{
		}
    /// <summary>
    /// Const strings are copied into calling code when it compiles, so a changed value only shows
    /// up after those callers are rebuilt.
    /// </summary>
    public const string ComponentVersion = @"0051";
    public const string ComponentMaintenanceVersion = @"0007";
    public const string ComponentName = @"QuickScript";

  }
  

	/// <summary>
	///AssemblyInfo Version  
	/// </summary>
  internal sealed class Versioning
  {
		private Versioning()
		{
		}
		
    public const string Company = @"Ixvoto Systems, Inc.";
    public const string Product = @"";
    public const string Copyright = @"(c) 2003 Ixvoto Systems, Inc.";
    public const string Trademark = @"Galleto and ElleLix are trademarks of Ixvoto Systems, Inc.";
    public const string Configuration = @"Release";
    public const string BuildNumber = @"2683";
    public const string BuildMaintenanceNumber = @"0111";

  }
}
