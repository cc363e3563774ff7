using System;

namespace Mobile.Signaling.Attributes
{
    /// <summary>
    /// Marks a method as a listener; a method may carry several, each registering it once more for
    /// its stage.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class SignalListenerAttribute : Attribute
    {
        public bool IsSync { get; private set; }

        /// <summary>
        /// Stage at which the method runs; stages run in enum order, OnFail only after a failure.
        /// </summary>
        public ExecutionStage ExecutionStage { get; private set; }

        public Type[] SignalTypes { get; private set; }

        /// <summary>
        /// When no sync flag is given, it defaults from the stage: BeforeSignal, OnSuccess and
        /// OnFail run on the UI thread. With no stage, the listener runs at OnSuccess.
        /// </summary>
        public SignalListenerAttribute(ExecutionStage executionStage = ExecutionStage.OnSuccess, Type[] signalTypes = null) : this(executionStage, executionStage.IsSyncByDefault(), signalTypes)
        {
        }

        public SignalListenerAttribute(ExecutionStage executionStage, bool isSync) : this(executionStage, isSync, null)
        {
        }

        public SignalListenerAttribute(ExecutionStage executionStage, bool isSync, Type[] signalTypes)
        {
            IsSync = isSync;
            ExecutionStage = executionStage;
            SignalTypes = signalTypes;
        }
    }
}
