/*
 * Base for unary operators: holds one operand, saves and reloads it through the stream, and on
 * evaluation passes its value to the subclass while keeping its quality.
 */
using System;
using ElleLix.Scripting;
using System.IO;

namespace ElleLix.QuickScript
{
	[Serializable]
	abstract class EvaluateUnary : EvaluateBase
	{
		protected readonly IScriptExpression Expression;

		public EvaluateUnary(BinaryReader br)
		{
			Expression = ExpressionLoader.Load(br);
		}

		protected override void SaveFields(BinaryWriter bw)
		{
			this.Expression.Save(bw);
		}

		public EvaluateUnary(IScriptExpression expression)
		{
			this.Expression = expression;
		}

		/// <summary>
		/// Subclasses get the raw value even when the operand's quality is unacceptable.
		/// </summary>
		protected abstract object Evaluate(object o);

		public override ValueAndQuality Evaluate(IReferenceManagerRuntime rmr)
		{
			ValueAndQuality o = this.Expression.Evaluate(rmr);
			return new ValueAndQuality(this.Evaluate(o.Value), o.Quality);
		}
	}
}
