/*
 * Runs sync listeners; the dispatcher's result form carries their exceptions back.
 */
using System;

namespace Mobile.Signaling.Interfaces
{
    public interface IUIManager
    {
        void Sync(Action action);

        TResult Sync<TResult>(Func<TResult> action);
    }
}
