/// This file contains the stuff that's necessary to serializing the executable statements.

using System;
using System.IO;

namespace ElleLix.QuickScript
{
    using RS = ElleLix.QuickScript.Runtime;
    using SS = ElleLix.Scripting;

    internal class Serialization
    {
        /// <summary>
        /// Thread-static so that each thread's outermost Save is tracked separately.
        /// </summary>
        [ThreadStatic]
        public static bool InProgress = false;
    }

    // ================================================================
    #region EvaluateBase

    [Serializable]
    internal abstract class EvaluateBase : SS.IScriptExpression
    {
        public abstract SS.ValueAndQuality Evaluate(SS.IReferenceManagerRuntime rmr);

        public virtual bool IsConstant { get { return false; } }

        public virtual bool IsSimpleReference { get { return false; } }

        protected abstract void SaveFields(BinaryWriter bw);

        //----------------------------------------------------------------
        public void Save(BinaryWriter bw)
        {
            // Only the outermost Save on a thread sets up the shared string writer and writes the
            // start marker. Nested Saves for child nodes skip that step.
            bool first = !Serialization.InProgress;

            if (first)
            {
                Serialization.InProgress = true;
                SS.MyStringWriter.Initialize(bw);
                bw.Write(100);      // Start string writer
            }

            try
            {
                // The type tag is the ExpressionLoader.Id member with the same name as this class.
                // Enum.Parse throws if no such member exists.
                bw.Write((int)Enum.Parse(typeof(SS.ExpressionLoader.Id), GetType().Name));
                SaveFields(bw);
            }
            finally
            {
                if (first)
                {
                    // The string writer is reset only after every nested node has been saved, or
                    // when the save throws, so the thread's next Save starts afresh.
                    SS.MyStringWriter.Uninitialize();
                    Serialization.InProgress = false;
                }
            }
        }
    }
    #endregion EvaluateBase
    // ================================================================
    #region EvaluateScriptExchange

    // Hands the runtime context (wrapping the reference manager when needed)
    // to the rest of QS while the script is being executed.
    [Serializable]
    internal sealed class EvaluateScriptExchange : EvaluateBase
    {
        public EvaluateScriptExchange()
        {
        }

        public EvaluateScriptExchange(BinaryReader br)
        {
        }

        protected override void SaveFields(BinaryWriter bw)
        {
        }

        public override SS.ValueAndQuality Evaluate(SS.IReferenceManagerRuntime rmr)
        {
            // An existing RuntimeContext is passed through unchanged. Any other reference manager
            // is wrapped in a new one.
            return new SS.ValueAndQuality((rmr is RuntimeContext) ? rmr as RuntimeContext :
                new RuntimeContext(rmr, 0));
        }
    }
    #endregion EvaluateScriptExchange
}
