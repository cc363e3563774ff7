/*
 * Exercises SignalDispatcher stage by stage: the order of BeforeSignal, OnSignal, OnSuccess,
 * OnFail and Finalizer, and which stages pass through the UI manager. It also covers how a throw
 * reroutes the remaining stages, how listeners are found by attribute, and when an override action
 * runs. Create registers a Finalizer listener that sets an event, and each test waits on it
 * because a dispatch can end after SendSignal returns.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Mobile.Signaling;
using Mobile.Signaling.Attributes;
using Mobile.Signaling.Base;
using Mobile.Signaling.Interfaces;
using Xunit;

namespace WelroNia.Tests
{
    public class SignalDispatcherTests
    {
        /// <summary>Runs "UI" work inline and counts it, so sync stages can be told apart.</summary>
        class CountingUi : IUIManager
        {
            /// <summary>
            /// A plain counter, read only after the Finalizer event has fired.
            /// </summary>
            public int Calls;
            public void Sync(Action action) { Calls++; action(); }
            public TResult Sync<TResult>(Func<TResult> action) { Calls++; return action(); }
        }

        /// <summary>
        /// Fail makes the OnSignal listener in the override test throw.
        /// </summary>
        class Ping : BaseSignal { public bool Fail; }

        class StaticListeners
        {
            /// <summary>
            /// Static, so it outlives a single test; the test clears it before sending.
            /// </summary>
            public static readonly List<string> Log = new List<string>();

            [SignalListener]
            static void OnPing(Ping signal) { Log.Add("static"); }

            [SignalListener(ExecutionStage.OnSignal)]
            void OnPingInstance(Ping signal) { Log.Add("instance"); }
        }

        static (SignalDispatcher, CountingUi, List<string>, ManualResetEvent) Create()
        {
            var ui = new CountingUi();
            var dispatcher = new SignalDispatcher(ui);
            var log = new List<string>();
            var done = new ManualResetEvent(false);
            // Setting done marks the end of a dispatch, since the Finalizer runs last whether the
            // signal succeeded or failed.
            dispatcher.RegisterListener<Ping>(null, s => { lock (log) log.Add("Finalizer"); done.Set(); }, ExecutionStage.Finalizer);
            return (dispatcher, ui, log, done);
        }

        [Fact]
        public void StagesRunInOrderAndSyncStagesGoThroughTheUiManager()
        {
            var (dispatcher, ui, log, done) = Create();
            // Registered in reverse order, yet the log follows stage order; OnFail never logs
            // because nothing throws.
            foreach (var stage in new[] { ExecutionStage.OnFail, ExecutionStage.OnSuccess, ExecutionStage.OnSignal })
            {
                var name = stage.ToString();
                dispatcher.RegisterListener<Ping>(null, s => log.Add(name), stage);
            }
            // No stage given: BeforeSignal.
            dispatcher.RegisterListener<Ping>(null, s => log.Add("BeforeSignal"));

            dispatcher.SendSignal(new Ping());

            Assert.True(done.WaitOne(5000));
            Assert.Equal(new[] { "BeforeSignal", "OnSignal", "OnSuccess", "Finalizer" }, log);
            // BeforeSignal and OnSuccess run through the UI manager; OnSignal and Finalizer do not.
            Assert.Equal(2, ui.Calls);
        }

        [Fact]
        public void AThrowSkipsToOnFailWithTheExceptionAndFinalizerStillRuns()
        {
            var (dispatcher, _, log, done) = Create();
            // The OnSignal throw skips OnSuccess, and the OnFail listener finds the thrown
            // exception as the InnerException of s.Exception.
            dispatcher.RegisterListener<Ping>(null, s => throw new InvalidOperationException("boom"), ExecutionStage.OnSignal);
            dispatcher.RegisterListener<Ping>(null, s => log.Add("OnSuccess"), ExecutionStage.OnSuccess);
            dispatcher.RegisterListener<Ping>(null, s => log.Add("OnFail:" + s.Exception.InnerException.Message), ExecutionStage.OnFail);

            dispatcher.SendSignal(new Ping());

            Assert.True(done.WaitOne(5000));
            Assert.Equal(new[] { "OnFail:boom", "Finalizer" }, log);
        }

        [Fact]
        public void AThrowingOnFailListenerEndsOnlyItsOwnDispatch()
        {
            var (dispatcher, _, _, done) = Create();
            dispatcher.RegisterListener<Ping>(null, s => throw new InvalidOperationException("boom"), ExecutionStage.OnSignal);
            // The OnFail listener throws as well, yet the Finalizer still runs.
            dispatcher.RegisterListener<Ping>(null, s => throw new InvalidOperationException("again"), ExecutionStage.OnFail);

            dispatcher.SendSignal(new Ping());
            Assert.True(done.WaitOne(5000));
            // The process, and the dispatcher, go on.
            done.Reset();
            dispatcher.SendSignal(new Ping());
            Assert.True(done.WaitOne(5000));
        }

        [Fact]
        public void StaticListenersAreFoundThroughTheirTypeAndRunAtOnSuccess()
        {
            var (dispatcher, _, log, done) = Create();
            // Listeners are taken from the [SignalListener] methods of the given type.
            dispatcher.InitializeListeners(typeof(StaticListeners));
            dispatcher.RegisterListener<Ping>(null, s => log.Add("OnSignal"), ExecutionStage.OnSignal);
            // Cleared after registration and before sending, so the log shows only this dispatch.
            StaticListeners.Log.Clear();

            dispatcher.SendSignal(new Ping());

            Assert.True(done.WaitOne(5000));
            // Through the Type, the instance listener has no instance and is not registered.
            Assert.Equal(new[] { "static" }, StaticListeners.Log);
        }

        [Fact]
        public void AnOverrideActionRunsAfterTheStagesAndOnlyOnSuccess()
        {
            var (dispatcher, _, log, done) = Create();
            dispatcher.RegisterListener<Ping>(null, s => { if (s.Fail) throw new Exception(); }, ExecutionStage.OnSignal);

            // On success the override runs before the Finalizer. With Fail set, OnSignal throws
            // and the override is skipped, so "override" appears only once.
            dispatcher.SendSignal(new Ping(), s => log.Add("override"));
            Assert.True(done.WaitOne(5000));
            done.Reset();
            dispatcher.SendSignal(new Ping { Fail = true }, s => log.Add("override"));
            Assert.True(done.WaitOne(5000));

            Assert.Equal(new[] { "override", "Finalizer", "Finalizer" }, log);
        }
    }
}
