/*
 * Base for action runners. Subclasses implement Execute as a coroutine and can call Map to fill
 * brace placeholders in strings from a dictionary. Lookups go through one static extractor that
 * all runners share.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Commons.Models.Actions.Definitions;
using Commons.Utils.Extractors;
using UnityEngine;

namespace Commons.Models.Actions {
	public abstract class ActionRunner : IActionRunner {

		protected static IDataExtractor dataExtractor = DataExtractor.GetDefault();

		public abstract IEnumerator Execute(ActionDefinition action, Dictionary<string, object> values = null);

		protected string Map(string str, Dictionary<string, object> values = null) {
			if(str == null) {
				return string.Empty;
			}

			if(values == null) {
				return str;
			}

			int idxL = str.IndexOf('{');
			while(idxL >= 0) {
				int idxR = str.IndexOf('}', idxL);
				if(idxR < 0) {
					Debug.LogWarning("Found unmatched bracket: " + str);
					return str;
				}

				// Length is idxR-idxL+1, so the key keeps its braces: for "a{x}b", idxL=1 and
				// idxR=3, which gives "{x}".
				string key = str.Substring(idxL, idxR-(idxL-1));

				object val = null;
				try {
					val = dataExtractor.GetValue(key, values);
				} catch(Exception e) {
					Debug.LogWarning("Error getting key '" + key + "': " + e.Message);
				}
                
				if(val == null) {
					val = string.Empty;
				}

				string strVal = val.ToString();

				str = str.Substring(0, idxL) + strVal + str.Substring(idxR + 1);
				// The search resumes after the inserted text, so braces inside a substituted value
				// are never expanded again.
				idxL = str.IndexOf('{', idxL + strVal.Length);
			}

			return str;
		}

	}
}
