/*
 * Logical NOT for script expressions: evaluates one operand and passes its quality through
 * unchanged, negating only the value.
 */
using System;
using ElleLix.Scripting;
using System.IO;
using ElleLix.QuickScript.Runtime;

namespace ElleLix.QuickScript
{
	[Serializable]
	sealed class EvaluateNot : EvaluateBase
	{
		private readonly IScriptExpression Expression;

		public EvaluateNot(BinaryReader br)
		{
			// Reads the operand back from the stream written by SaveFields.
			Expression = ExpressionLoader.Load(br);
		}

		public EvaluateNot(IScriptExpression expression)
		{
			this.Expression = expression;
		}

		protected override void SaveFields(BinaryWriter bw)
		{
			this.Expression.Save(bw);
		}

		public override ValueAndQuality Evaluate(IReferenceManagerRuntime rmr)
		{
			ValueAndQuality vq = this.Expression.Evaluate(rmr);
			// Unacceptable quality yields false instead of a negation, so a false value with bad
			// quality still gives false.
			return new ValueAndQuality(QuickQuality.IsAcceptableQuality(vq.Quality) && !QuickConvert.ToBoolean(vq.Value), vq.Quality);
		}
	}
}
