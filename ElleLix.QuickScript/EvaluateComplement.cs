/*
 * Bitwise complement for script expressions, applied to the operand's value only.
 */
using System;
using ElleLix.Scripting;
using System.IO;

namespace ElleLix.QuickScript
{
	[Serializable]
	sealed class EvaluateComplement : EvaluateUnary
	{
		public EvaluateComplement(BinaryReader br)
			: base(br)
		{ }


		public EvaluateComplement(IScriptExpression expression)
			: base(expression)
		{ }

		protected override object Evaluate(object o)
		{
			// The value must be a boxed int, or the cast throws; for example, 5 gives -6.
			return ~(int)o;
		}
	}
}
