/*
 * Declares two attributes: one tags a method with a category name, can be repeated on the same
 * method, and returns that name from ToString; the other carries no data and marks an assembly.
 */
using System;

namespace Ellelix.Scripting
{
	[AttributeUsage( AttributeTargets.Method, AllowMultiple = true)]
	public class FunctionCategoryAttribute : Attribute
	{
		string categoryName;

		public FunctionCategoryAttribute(string categoryName) 
		{
			this.categoryName = categoryName;
		}
		
		public override string ToString()
		{
			return categoryName;
		}
	}

	[AttributeUsage(AttributeTargets.Assembly)]
	public class UsesFunctionCategoriesAttribute : Attribute
	{
		public UsesFunctionCategoriesAttribute()
		{
		}
	}
}
