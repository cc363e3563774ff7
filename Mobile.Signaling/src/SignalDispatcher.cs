/*
 * Routes signals to listener methods and delegates, grouped by signal type and by the stage at
 * which they run. InitializeListeners and RegisterListener fill a nested map under one lock.
 * SendSignal queues a pool work item that runs BeforeSignal, OnSignal and OnSuccess, then an
 * optional override action, taking a snapshot of each stage's list under the same lock. The first
 * exception is stored on the signal and starts OnFail, and Finalizer runs in every case. Sync
 * handlers go through the IUIManager; the rest run on the pool thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;

using Mobile.Signaling.Attributes;
using Mobile.Signaling.Base;
using Mobile.Signaling.Interfaces;

namespace Mobile.Signaling
{
    public class SignalDispatcher
    {
        private readonly IUIManager _uiManager;

        /// <summary>
        /// Signal type, then stage, then handlers in registration order, which is also their run
        /// order within a stage.
        /// </summary>
        private readonly Dictionary<Type, Dictionary<ExecutionStage, IList<SignalListenerHandler>>>
            _listenersMap = new Dictionary<Type, Dictionary<ExecutionStage, IList<SignalListenerHandler>>>();

        /// <summary>
        /// Guards every read and write of _listenersMap; handlers run outside it.
        /// </summary>
        private readonly object _syncRoot = new object();

        /// <summary>
        /// The stages run, in this order, while nothing throws.
        /// </summary>
        private readonly ExecutionStage[] _successStages =
            new[] {ExecutionStage.BeforeSignal, ExecutionStage.OnSignal, ExecutionStage.OnSuccess};

        public SignalDispatcher(IUIManager uiManager)
        {
            _uiManager = uiManager;
        }

        /// <summary>
        /// Each SignalListenerAttribute on a method adds one handler bound to that object. Passing
        /// the same object twice registers its handlers twice, so they run twice. If a method fails
        /// the parameter check, handlers added before it stay registered.
        /// </summary>
        public void InitializeListeners(params object[] listenerObjects)
        {
            foreach (var obj in listenerObjects)
            {
                // A Type instance is reflected on itself for its static methods alone, which ignore
                // the Type passed as the invocation target; instance methods need an instance.
                var type = obj is Type ? obj as Type : obj.GetType();
                // Without DeclaredOnly, inherited public and protected instance methods are
                // scanned too, but inherited statics are not, since FlattenHierarchy is absent.
                var methods = type.GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | (obj is Type ? BindingFlags.Default : BindingFlags.Instance));

                foreach (var methodInfo in methods)
                {
                    var listenersAttributes = methodInfo.GetCustomAttributes(typeof(SignalListenerAttribute), false);

                    if (listenersAttributes.Any())
                    {
                        foreach (SignalListenerAttribute attr in listenersAttributes)
                        {
                            var listenerHandler = CreateSignalListener(attr, methodInfo, obj);

                            if (attr.SignalTypes == null)
                            {
                                var parameter = methodInfo.GetParameters().FirstOrDefault();

                                // IsSubclassOf excludes BaseSignal itself: Handle(MySignal s),
                                // with MySignal deriving from BaseSignal, passes, while
                                // Handle(BaseSignal s) throws. Only the first parameter is
                                // examined.
                                if (parameter == null || !parameter.ParameterType.IsSubclassOf(typeof(BaseSignal)))
                                {
                                    throw new ArgumentException("Listener " + methodInfo.Name + " must accept one parameter of " + typeof(BaseSignal) + " type");
                                }

                                AddToMap(parameter.ParameterType, attr.ExecutionStage, listenerHandler);
                            }
                            else
                            {
                                // The same handler object is added under each listed type, and the
                                // method's parameter is not inspected in this branch.
                                foreach (var signalType in attr.SignalTypes)
                                {
                                    AddToMap(signalType, attr.ExecutionStage, listenerHandler);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The stage defaults to BeforeSignal here, unlike the attribute's OnSuccess.
        /// </summary>
        public void RegisterListener<TSignal>(
            object instance, 
            Action<TSignal> handler,
            ExecutionStage stage = ExecutionStage.BeforeSignal,
            bool? isSync = null)
        {
            // Building an attribute lets a null isSync take the stage's default: stage OnSignal
            // with isSync null gives false, so the handler runs on the pool thread.
            var attr = isSync.HasValue
                ? new SignalListenerAttribute(stage, isSync.Value)
                : new SignalListenerAttribute(stage);
            // Only the MethodInfo is kept, so it is invoked on the delegate's own target (a lambda's
            // closure object) when it has one.
            var info = handler.Method;

            AddToMap(typeof(TSignal), stage, CreateSignalListener(attr, info, handler.Target ?? instance));
        }

        /// <summary>
        /// Calls go through MethodInfo.Invoke, so a listener's exception arrives wrapped in
        /// TargetInvocationException; ExecuteListener unwraps it only for sync handlers.
        /// </summary>
        private static SignalListenerHandler CreateSignalListener(SignalListenerAttribute attr, MethodInfo info, object targetObject)
        {
            var listenerHandler = new SignalListenerHandler
            {
                IsSync = attr.IsSync,
                Handler = sig => info.Invoke(targetObject, new object[] { sig })
            };

            return listenerHandler;
        }

        /// <summary>
        /// Creates the inner dictionary and list on first use; duplicates are kept.
        /// </summary>
        private void AddToMap(Type signalType, ExecutionStage executionStage, SignalListenerHandler listenerHandler)
        {
            lock (_syncRoot)
            {
                if (!_listenersMap.ContainsKey(signalType))
                {
                    _listenersMap.Add(signalType, new Dictionary<ExecutionStage, IList<SignalListenerHandler>>());
                }

                if (!_listenersMap[signalType].ContainsKey(executionStage))
                {
                    _listenersMap[signalType].Add(executionStage, new List<SignalListenerHandler>());
                }

                _listenersMap[signalType][executionStage].Add(listenerHandler);
            }
        }

        /// <summary>
        /// Callers must hold _syncRoot: the live list is returned and copied by the caller before
        /// the lock is released. A missing type or stage yields an empty list.
        /// </summary>
        private IEnumerable<SignalListenerHandler> GetFromMap<TSignal>(ExecutionStage executionStage) where TSignal : BaseSignal
        {
            // Lookup uses typeof(TSignal), the static type argument, not the signal's runtime
            // type, so a derived signal sent as BaseSignal reaches only BaseSignal listeners.
            if (!_listenersMap.ContainsKey(typeof(TSignal)))
            {
                return new List<SignalListenerHandler>();
            }

            if (!_listenersMap[typeof(TSignal)].ContainsKey(executionStage))
            {
                return new List<SignalListenerHandler>();
            }

            return _listenersMap[typeof(TSignal)][executionStage];
        }

        /// <summary>
        /// Requires a parameterless constructor and sends with no override action.
        /// </summary>
        public void SendSignal<TSignal>() where TSignal : BaseSignal, new()
        {
            SendSignal(new TSignal());
        }

        /// <summary>
        /// Returns before any listener runs. isSync applies only to overrideAction, which runs
        /// after OnSuccess and only if no earlier stage threw.
        /// </summary>
        public void SendSignal<TSignal>(TSignal signal, Action<TSignal> overrideAction = null, bool isSync = false) where TSignal : BaseSignal
        {
            SignalListenerHandler overrideListenerHandler = null;

            if (overrideAction != null)
            {
                overrideListenerHandler = new SignalListenerHandler
                {
                    Handler = s => overrideAction((TSignal) s),
                    IsSync = isSync
                };
            }

            // Returns at once; every stage runs on a pool thread, so the caller sees no
            // exceptions. One thrown by an OnFail or Finalizer listener ends its stage there and
            // goes no further, as one escaping a pool thread would end the process.
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    ExecuteListeners(signal, overrideListenerHandler);
                }
                catch (Exception)
                {
                }
            });
        }

        /// <summary>
        /// Only the first exception reaches the catch, so later success stages and the override are
        /// skipped.
        /// </summary>
        private void ExecuteListeners<TSignal>(TSignal signal, SignalListenerHandler overrideHandler) where TSignal : BaseSignal
        {
            try
            {
                foreach (var stage in _successStages)
                {
                    ExecuteListenersForExecutionTime(signal, stage);
                }

                // An override that throws still goes to OnFail, even though OnSuccess listeners
                // have already run.
                if (overrideHandler != null)
                {
                    ExecuteListener(signal, _uiManager, overrideHandler);
                }
            }
            catch (Exception e)
            {
                // Set before OnFail runs so its listeners can read the cause.
                signal.Exception = e;
                // An exception from an OnFail listener is not caught here; Finalizer still runs,
                // then SendSignal's work item drops it.
                ExecuteListenersForExecutionTime(signal, ExecutionStage.OnFail);
            }
            finally
            {
                // Runs after success or failure, and also when an OnFail listener throws.
                ExecuteListenersForExecutionTime(signal, ExecutionStage.Finalizer);
            }
        }

        /// <summary>
        /// Copying the list means the lock is not held while handlers run, so a handler can
        /// register listeners without blocking. A listener added during dispatch can still run in a
        /// later stage.
        /// </summary>
        private void ExecuteListenersForExecutionTime<TSignal>(TSignal signal, ExecutionStage executionStage) where TSignal : BaseSignal
        {
            SignalListenerHandler[] toExecute;

            lock (_syncRoot)
            {
                toExecute = GetFromMap<TSignal>(executionStage).ToArray();
            }

            foreach (var handler in toExecute)
            {
                ExecuteListener(signal, _uiManager, handler);
            }
        }

        private void ExecuteListener<TSignal>(TSignal signal, IUIManager ui, SignalListenerHandler listenerHandler) where TSignal : BaseSignal
        {
            // The exception is caught inside the delegate and returned, so it comes back through
            // Sync as a value and is thrown again on the pool thread.
            if (listenerHandler.IsSync)
            {
                var ex = ui.Sync(() =>
                {
                    try
                    {
                        listenerHandler.Handler(signal);
                        return null;
                    }
                    catch (Exception e)
                    {
                        return e;
                    }
                });

                if (ex != null)
                {
                    // For reflection-invoked listeners this drops the TargetInvocationException
                    // wrapper, so OnFail sees the listener's own exception; any other is thrown as is.
                    throw ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                }
            }
            else
            {
                // Runs on the current pool thread; reflection-invoked handlers throw
                // TargetInvocationException here, which reaches OnFail as is.
                listenerHandler.Handler(signal);
            }
        }
    }

    /// <summary>
    /// Pairs a listener delegate with its threading flag; Handler takes BaseSignal, so each wrapper
    /// casts or passes it to reflection.
    /// </summary>
    public class SignalListenerHandler
    {
        public bool IsSync { get; set; }

        public Action<BaseSignal> Handler { get; set; }
    }
}
