/*
 * Listener stages; OnFail runs only after an exception, Finalizer always last.
 */
namespace Mobile.Signaling
{
    public enum ExecutionStage
    {
        BeforeSignal,
        OnSignal,
        OnSuccess,
        OnFail,
        Finalizer
    }
}
