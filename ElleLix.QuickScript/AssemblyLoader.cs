/*
 * Resolves an assembly from its full name: an already loaded exact match first, then a normal
 * load, then one named fallback.
 */
using System;
using System.Reflection;
using ElleLix.Scripting;

namespace ElleLix.QuickScript
{
	class AssemblyLoader
	{
		public static Assembly Load(string name)
		{
			foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
				if (name == loaded.FullName)
					return loaded;

			try
			{
				return Assembly.Load(name);
			}
			catch (Exception exception)
			{
				// Only when loading fails for this exact name is the assembly defining
				// IScriptExchange returned.
				if (name == "ScriptFx, Version=2.0.0.0, Culture=neutral, PublicKeyToken=23106a86e706d0ae")
					return typeof(IScriptExchange).Assembly;
				else
					throw exception;
			}
		}
	}
}
