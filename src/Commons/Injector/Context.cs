/*
 * Holds one shared container that creates, wires and tears down objects described by
 * ObjectDefinitions. Initialize builds the global-scope singletons, then in separate passes
 * injects their properties, runs their init methods and subscribes their event handlers, and
 * finally runs the actions queued by CallAfterInit. LoadScope and LoadScopeSync dispose the
 * previous scope's objects and external references, register the new References, and repeat the
 * create, inject, init and subscribe passes for the new scope. Singletons are kept by id in one
 * table, while non-singletons made during a pass live only in that pass's local table.
 * CreateObject builds constructor dependencies first and uses each definition's state to notice
 * cycles.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using Commons.Utils;
using Commons.Resource;
using System.Collections;
#pragma warning disable 0649

namespace Commons.Injector {
	public class Context : IDisposable {
		public  const string GlobalScope = "global";

		public Dictionary<string, ObjectDefinition> definitions = new Dictionary<string, ObjectDefinition>();
		/// <summary>
		/// Singletons by id, plus the objects of the current scope references. Publishers and
		/// constructor references are resolved from this table.
		/// </summary>
		private Dictionary<string, object> _instances = new Dictionary<string, object>();
		/// <summary>
		/// External objects supplied to the current scope by id; replaced on each scope load.
		/// </summary>
		private Dictionary<string, Reference> _scopeReferences = new Dictionary<string, Reference>();
		/// <summary>
		/// Actions queued before initialization; they run once at the end of Initialize.
		/// </summary>
		private List<Action> _initActions = new List<Action>();

		private string _currentScope;

		public int NumInitSteps { get; protected set; }
		public int TotalInitSteps { get; protected set; }

		public int NumLoadSteps { get; protected set; }
		public int TotalLoadSteps { get; protected set; }

		public bool Initialized { get; protected set; }

		public string CurrentScope
		{
			// A null or empty current scope reads as the global scope, so this returns "global"
			// before any scope is loaded.
			get { return !String.IsNullOrEmpty(_currentScope) ? _currentScope : Context.GlobalScope; }
		}

		public event ScopeChangeDeletage ScopeChanging; 
		public event ScopeChangeDeletage ScopeChanged; 

		private Context() { Initialized = false; } // Guarantee singleton
	
		/// <summary>
		/// Created eagerly with the class, and the private constructor keeps it the only Context.
		/// </summary>
		private static Context instance = new Context();
		public static Context Instance
		{
			get {
				return instance;
			}
		}

		/// <summary>
		/// Before initialization the action is queued; afterwards it runs at once. Exceptions it
		/// throws are logged, not passed to the caller.
		/// </summary>
		public void CallAfterInit(Action action)
		{
			if (Initialized) {
				try
				{
					action();
				} 
				catch (Exception e) {
					UnityEngine.Debug.LogException(e);
				}
			} else {
				_initActions.Add(action);
			}
		}

		public void AddDefinition(ObjectDefinition def)
		{
			definitions[def.id] = def; 
		}

		private object Instantiate (ObjectDefinition objDef)
		{
            return objDef.Instantiate(null, null);
    	}

		/// <summary>
		/// Passes the singleton table and the pass's local table as the two sources for referenced
		/// constructor arguments.
		/// </summary>
		private object InstantiateReferenced (ObjectDefinition objDef, Dictionary<string, object> localReferences)
		{
			return objDef.Instantiate(_instances, localReferences);
		}

		private object Instantiate (string refId)
		{
			ObjectDefinition objDef;
			if (definitions.TryGetValue(refId, out objDef)) {
				return Instantiate(objDef);
			}
			return null;
		}

		/// <summary>
		/// Coroutine: each step yields once, so a runner can spread the work over frames and show
		/// NumInitSteps against TotalInitSteps. A call after a completed run does nothing.
		/// </summary>
		public IEnumerator Initialize ()
		{	
			if (Initialized) {
				yield break;
			}

			// The first estimate is four steps per definition. It is recomputed once the number of
			// created instances is known.
			TotalInitSteps = definitions.Count * 4;
			// Non-singletons built during this pass are kept here, so later references in the same
			// pass reuse them.
			Dictionary<string, object> localInstances = new Dictionary<string, object>();
		
			foreach (ObjectDefinition objDef in definitions.Values) {
				// Only global singletons that are not yet present are built, but every definition
				// still counts as a step.
				if (objDef.singleton && objDef.scope == GlobalScope && !_instances.ContainsKey(objDef.id)) {
					CreateObject(objDef, localInstances);
				}
				NumInitSteps++;
				yield return null;
			}

			// One step per definition already walked, plus three passes over the instances. For
			// example, 10 definitions with 6 instances give 10 + 18 = 28.
			TotalInitSteps = definitions.Count + _instances.Count * 3;
			
			// Injection, init and event wiring are separate passes so every instance exists before
			// any reference is set, and every property is set before any init method runs. They go
			// over the instances made above: one made on demand meanwhile has had all three already.
			List<string> created = new List<string>(_instances.Keys);
			foreach (string objRef in created) {
				Inject(definitions[objRef], _instances[objRef], localInstances);
				NumInitSteps++;
				yield return null;
			}

			foreach (string objRef in created) {
				Init(definitions[objRef], _instances[objRef]);
				NumInitSteps++;
				yield return null;
			}
			
			foreach (string objRef in created) {
				AddEventHandlers(definitions[objRef], _instances[objRef], true);
				NumInitSteps++;
				yield return null;
			}

			// Set before the queued actions run, so an action that calls CallAfterInit runs its
			// action at once instead of adding to the list being walked.
			Initialized = true;

			foreach (Action action in this._initActions)
			{
				try {
					action();
				} catch (Exception e) {
					UnityEngine.Debug.LogException(e);
				}
				yield return null;
			}
		}

		public void LoadScope (string scope, params Reference[] references)
		{
			// Runs the whole scope change at once by draining the coroutine.
			IEnumerator steps = LoadScopeSync(scope, references);
			
			while(steps.MoveNext()){
			}
		}

		public IEnumerator LoadScopeSync (string scope, params Reference[] references)
		{
			NumLoadSteps = 0;
			// Five passes over the definitions, plus one step per old and per new reference. For
			// example, 8 definitions with 2 old and 3 new references give 40 + 2 + 3 = 45.
			TotalLoadSteps = definitions.Count * 5 + _scopeReferences.Count + references.Length;
			string oldScope = CurrentScope;
			
			// Raised while CurrentScope still returns the old scope; ScopeChanged follows only
			// after all passes end.
			OnScopeChanging(oldScope, scope);
			
			_currentScope = scope;

			foreach (ObjectDefinition objDef in definitions.Values) {
				object obj;
				// Every instance outside the global scope is unsubscribed from its publishers,
				// disposed if it can be, removed and marked NotCreated so it can be built again.
				// This includes instances of the scope being loaded.
				if (objDef.scope != GlobalScope && _instances.TryGetValue(objDef.id, out obj)) {
					AddEventHandlers(objDef, obj, false);
					if (obj is IDisposable) {
                        ((IDisposable)obj).Dispose();
					}
					_instances.Remove(objDef.id);
					objDef.state = ObjectCreationState.NotCreated;
				}
				NumLoadSteps++;
				yield return null;
			}

			// Old external references are disposed and removed from the instance table as well.
			foreach (Reference reference in _scopeReferences.Values) {
				object obj;
				if (_instances.TryGetValue(reference.id, out obj)) {
					if (obj is IDisposable) {
                        ((IDisposable)obj).Dispose();
					}
					_instances.Remove(reference.id);
				}
				NumLoadSteps++;
				yield return null;
			}
			
			_scopeReferences.Clear();
			foreach (Reference reference in references) {
				// Add throws ArgumentException if two given references share an id. Each object
				// also goes into the instance table, so it can act as a publisher or a constructor
				// argument.
				_scopeReferences.Add(reference.id, reference);
				_instances[reference.id] = reference.obj;
				NumLoadSteps++;
				yield return null;
			}

			Dictionary<string, object> localInstances = new Dictionary<string, object>();

			foreach (ObjectDefinition objDef in definitions.Values) {
				// Only singletons of the new scope that are not already present are created.
				if (objDef.singleton && objDef.scope == scope && !_instances.ContainsKey(objDef.id)) {
					CreateObject(objDef, localInstances);
				}
				NumLoadSteps++;
				yield return null;
			}

			foreach (string objRef in definitions.Keys) {
				if (definitions[objRef].scope == scope && _instances.ContainsKey(objRef)) {
					// Definitions with no instance (non-singletons such as the generated list
					// and dictionary definitions, or a failed creation) are skipped.
					Inject(definitions[objRef], _instances[objRef], localInstances);
				}
				NumLoadSteps++;
				yield return null;
			}

			foreach (string objRef in definitions.Keys) {
				if (definitions[objRef].scope == scope && _instances.ContainsKey(objRef)) {
					Init(definitions[objRef], _instances[objRef]);
				}
				NumLoadSteps++;
				yield return null;
			}

			foreach (string objRef in definitions.Keys) {
				if (definitions[objRef].scope == scope && _instances.ContainsKey(objRef)) {
					AddEventHandlers(definitions[objRef], _instances[objRef], true);
				}
				NumLoadSteps++;
				yield return null;
			}

			OnScopeChanged(oldScope, scope);
		}


		protected void OnScopeChanging(string oldScope, string newScope)
		{
			if (this.ScopeChanging != null) {
				this.ScopeChanging(this, new ScopeChangeEventArgs(oldScope, newScope));
			}
		}

		protected void OnScopeChanged(string oldScope, string newScope)
		{
			if (this.ScopeChanged != null) {
				this.ScopeChanged(this, new ScopeChangeEventArgs(oldScope, newScope));
			}
		}

		private void Init (ObjectDefinition objDef, object target)
		{
			// Nothing happens without an init method name, and a name that finds no method is
			// skipped without error.
			if (objDef.initMethodName != null) {
				MethodInfo initMethod = Commons.Utils.ReflectionHelper.FindEmptyMethod (target, objDef.initMethodName);
				if (initMethod != null) {
					initMethod.Invoke (target, null);
				}
			}
		}

		private void AddEventHandlers (ObjectDefinition objDef, object target, bool add)
		{
			// With add true the handler is subscribed, with false it is unsubscribed. Removal
			// works because a new delegate for the same target and method equals the one that was
			// added. A missing publisher is logged and skipped, while a missing handler throws.
			foreach (SubscriptionDefinition subscription in objDef.subscriptions)
			{
				foreach (PublisherDefinition publisher in subscription.publishers)
				{
					object publisherObj;
					if (this._instances.TryGetValue(publisher.refId, out publisherObj)) {
						EventInfo eventInfo = publisherObj.GetType().GetEvent(publisher.eventName);
						
						// The handler must be a public method taking an object and the
						// subscription's argument type.
						MethodInfo handlerMethodInfo = target.GetType().GetMethod(subscription.handler, 
							new Type[] {typeof(Object), subscription.argsType});
						
						if(handlerMethodInfo == null) {
							throw new ArgumentException( "Handler not found: check if handler method is public", "handler");
						}
					
						var d = Delegate.CreateDelegate(eventInfo.EventHandlerType, target, handlerMethodInfo);
						MethodInfo info = add ? eventInfo.GetAddMethod() : eventInfo.GetRemoveMethod();
						info.Invoke(publisherObj, new object[] { d });	
					} else {
						UnityEngine.Debug.LogErrorFormat("Cannot subscribe object {0} : publisher '{1}' not found.", objDef.id, publisher.refId);
					}
				}
			}
		}
									  
		/// <summary>
		/// A reference to a definition with no instance yet creates it on demand, injects it
		/// recursively, runs its init method and adds its event handlers.
		/// </summary>
		private void Inject (ObjectDefinition objDef, object target, Dictionary<string, object> localInstances)
		{
			// Literal values are set directly. A reference to a definition uses the singleton,
			// then a local instance, and otherwise builds one. A reference to a scope object uses
			// that object. Anything else is logged and the property is left unset. Definitions are
			// checked before scope references.
			foreach (PropertyDefinition propDef in objDef.properties.Values) {
				if (propDef.refId == null) {
					Commons.Utils.ReflectionHelper.SetProperty(target, propDef.name, propDef.val);
				} else if (definitions.ContainsKey(propDef.refId)) {
					object o;
					_instances.TryGetValue(propDef.refId, out o);
   					if (o == null) {
				    	localInstances.TryGetValue(propDef.refId, out o);
                    }
					if (o == null) {
						o = CreateObject(definitions[propDef.refId], localInstances);
						Inject (definitions[propDef.refId], o, localInstances);
						Init(definitions[propDef.refId], o);
						AddEventHandlers(definitions[propDef.refId], o, true);
					}
					Commons.Utils.ReflectionHelper.SetProperty(target, propDef.name, o);
				} else if (_scopeReferences.ContainsKey(propDef.refId)) {
					Reference reference = _scopeReferences[propDef.refId];
					Commons.Utils.ReflectionHelper.SetProperty(target, propDef.name, reference.obj);
				} else {
					UnityEngine.Debug.LogErrorFormat("Injecting '{0}' object, reference '{1}' not found.", objDef.id, propDef.refId);
				}
			}
		}

		private object CreateObject(ObjectDefinition objDef, Dictionary<string, object> localInstances) {
			// Marks the definition InProgress while it is built, so a constructor dependency that
			// leads back to it can be detected.
			objDef.state = ObjectCreationState.InProgress;
			object obj = null;
			
			// Constructors with only literal arguments are built at once. Otherwise each
			// referenced definition that is not yet a singleton instance is built first,
			// recursively.
			if (objDef.ctorDef == null || objDef.ctorDef.IsByValueConstructor()) {
				obj = objDef.Instantiate(_instances, localInstances);
				
				if (obj != null) {
					if (objDef.singleton) {
						_instances[objDef.id] = obj;
					} else {
						localInstances[objDef.id] =	obj;
					}
					// A non-singleton goes back to NotCreated: each request makes a new one.
					objDef.state = objDef.singleton ? ObjectCreationState.Created : ObjectCreationState.NotCreated;
				} else {
					// On failure the error is logged, Debug.Break pauses the editor, and null is
					// returned.
					UnityEngine.Debug.LogErrorFormat("cant create a singleton named '{0}'.", objDef.id);
					UnityEngine.Debug.Break();
				}
			} else {
				foreach (CtorParamDefinition ctorParam in objDef.ctorDef.parameters.Values) {
						ObjectDefinition dependence;
						if (ctorParam.refId != null 
							 && !_instances.ContainsKey(ctorParam.refId)
							 && definitions.TryGetValue(ctorParam.refId, out dependence)) {
						// A dependency still InProgress is on the current creation chain. For
						// example, if A needs B and B needs A, building A starts B, and B finds A
						// InProgress and logs the deadlock for B.
						if (dependence.state == ObjectCreationState.NotCreated) {
							object depObj = CreateObject(dependence, localInstances);
							if (!dependence.singleton) {
								localInstances[dependence.id] =	depObj;
							}
						} else if (dependence.state == ObjectCreationState.InProgress) {
							UnityEngine.Debug.LogErrorFormat("deadlock creating object '{0}'.", objDef.id);
							UnityEngine.Debug.Break();
						}
					}
				}
				obj = InstantiateReferenced(objDef, localInstances);
				if (obj != null) {
					if (objDef.singleton) {
						_instances[objDef.id] = obj;
					} else {
						localInstances[objDef.id] = obj;
					}
					objDef.state = objDef.singleton ? ObjectCreationState.Created : ObjectCreationState.NotCreated;
				} else {
					UnityEngine.Debug.LogErrorFormat("cant create a singleton named '{0}'.", objDef.id);
					UnityEngine.Debug.Break();
				}
			}
			return obj;
		}
		
		/// <summary>
		/// Looks only at the instance table, so non-singletons are never found here. A stored
		/// object of the wrong type throws InvalidCastException.
		/// </summary>
		public T GetObjectIfExists<T>(string refId, T defVal) { 
			object result;

			if (_instances.TryGetValue(refId, out result)) {
				return (T) result;
			}

			return defVal;
		}

		/// <summary>
		/// An existing object is returned unless it is null or equal to defVal. Otherwise the
		/// definition, if any, is built through the full create, inject, init and subscribe path,
		/// so a non-singleton is new on each call. With no definition, defVal is returned.
		/// </summary>
		public T GetObjectOrDefault<T>(string refId, T defVal) { 

			T retVal = GetObjectIfExists<T>(refId, defVal);
			
			if (retVal != null && !retVal.Equals(defVal)) {
				return retVal;
			}
			
			ObjectDefinition objDef;
			
			if (definitions.TryGetValue(refId, out objDef)) {
				Dictionary<string, object> localInstances = new Dictionary<string, object>();
				object obj = CreateObject(objDef, localInstances);
				Inject (objDef, obj, localInstances);
                Init(objDef, obj);
                AddEventHandlers(objDef, obj, true);
				try {
					retVal = (T) obj;
				} catch (InvalidCastException e) {
					// The cast failure is logged with both type names and then rethrown.
					UnityEngine.Debug.LogErrorFormat("Invalid cast. {0} cannot be casted to {1}", obj.GetType().Name, typeof(T).Name);
					throw e;
				}
			} else {
				return defVal;
			}


			return retVal; 
		}

		/// <summary>
		/// Throws KeyNotFoundException when nothing could be found or built and the result is null.
		/// </summary>
		public T GetObject<T>(string refId) { 
			T retVal = GetObjectOrDefault<T>(refId, default(T));
		
			if (retVal == null) {
				throw new KeyNotFoundException("Context refId=" + refId + " MISSING");
			}
					
			return retVal; 
		}

		/// <summary>
		/// Disposes every disposable instance, scope references included. Definitions are cleared
		/// too, so they must be added again before Initialize can run once more.
		/// </summary>
		public void Dispose()
		{
			foreach (object obj in _instances.Values) {
				if (obj is IDisposable) {
                    ((IDisposable)obj).Dispose();
				}
			}
			_instances.Clear();
			definitions.Clear();
			_scopeReferences.Clear();
			_initActions.Clear();
			Initialized = false;
		}
	}
}
