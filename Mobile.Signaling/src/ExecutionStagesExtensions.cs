/*
 * Gives each stage's default for the sync flag: true only for the three listed stages, so OnSignal
 * and Finalizer listeners default to the dispatching pool thread.
 */
using System.Collections.Generic;

namespace Mobile.Signaling
{
    public static class ExecutionStagesExtensions
    {
        private static readonly IList<ExecutionStage> SyncOperations =
            new List<ExecutionStage> {ExecutionStage.BeforeSignal, ExecutionStage.OnSuccess, ExecutionStage.OnFail};

        public static bool IsSyncByDefault(this ExecutionStage stage)
        {
            return SyncOperations.Contains(stage);
        }
    }
}
