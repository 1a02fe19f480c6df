/*
 * Describes one constructor call: each parameter has a position (index), a type, and either a
 * literal value or a reference id. The type array is built once and cached, and the value methods
 * fill an argument array by converting literals to those types or looking reference ids up in the
 * given tables.
 */
using System;
using System.Collections.Generic;

namespace Commons.Injector
{
	public class ConstructorDefinition
	{
		public Dictionary<int, CtorParamDefinition> parameters = new Dictionary<int,CtorParamDefinition>();

		public Type[] _cachedTypes = null;
		
		public bool varArgs = false;
		public Type varType = typeof(System.Object);

		/// <summary>
		/// Parameters added after the first call are not reflected. Indices must run from 0 to
		/// Count-1 with no gaps, or the assignment goes out of range.
		/// </summary>
		public Type[] GetConstructorTypes ()
		{
			if (_cachedTypes != null) {
				return this._cachedTypes;
			}

			this._cachedTypes = new Type[parameters.Values.Count];
			foreach (CtorParamDefinition parameter in parameters.Values)
			{
				this._cachedTypes[parameter.index] = parameter.type;
			}
			return this._cachedTypes;
		}
		
		public object[] GetConstructorValues ()
		{
			Type[] types = GetConstructorTypes();
			object[] values = new object[parameters.Count];
			foreach (CtorParamDefinition parameter in parameters.Values) {
				// Convert.ChangeType turns the stored value into the parameter type, e.g. "3" with
				// Int32 gives 3.
				values[parameter.index] = Convert.ChangeType(parameter.val, types[parameter.index]);
			}
			
			return values;
		}
		
		public object[] GetConstructorValues (Dictionary<string, object> globalReferences, Dictionary<string, object> localReferences)
		{
			Type[] types = GetConstructorTypes();
		
			// With varArgs all values go into one array of varType, and that array is passed as
			// the single argument to a params constructor. The cast needs varType to be a
			// reference type.
			object[] values = varArgs
				? (object[]) Array.CreateInstance(varType, parameters.Count)
				: new object[parameters.Count];
			
			object[] actualValues =  varArgs 
				?  new object[] {values} 
				: values;
			
			foreach (CtorParamDefinition parameter in parameters.Values) {
				if (parameter.refId == null) {
					values[parameter.index] =  Convert.ChangeType(parameter.val, types[parameter.index]);
				} else {
					// The local table wins over the global one, and an id missing from both throws
					// KeyNotFoundException from the global indexer.
					values[parameter.index] = 
						localReferences.ContainsKey(parameter.refId) 
							? localReferences[parameter.refId] 
							: globalReferences[parameter.refId]; 
				}
			}
			return actualValues;
		}
		
		/// <summary>
		/// True when no parameter names a reference id, including when there are no parameters.
		/// </summary>
		public bool IsByValueConstructor()
		{
			foreach (CtorParamDefinition parameter in parameters.Values) {
				if (parameter.refId != null) {
					return false;
				}
			}
			
			return true;
		}
	}
}
