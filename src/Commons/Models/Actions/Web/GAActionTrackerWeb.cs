/*
 * Implements IGAActionTracker by packing each request into a string dictionary, turning it into
 * JSON with JSONHelper and calling a named JavaScript function through JavaScriptConnector. The
 * overloads taking GAEventData or GATransactionData are plain methods that return the iterator of
 * the matching string overload. In every case, the JavaScript call therefore happens only when the
 * returned enumerator is first stepped.
 */
using System.Collections;
using System.Collections.Generic;

using Commons.Models.Actions.Definitions;
using Commons.Utils;

namespace Commons.Models.Actions.Web
{
	public class GAActionTrackerWeb : IGAActionTracker
	{
		public JavaScriptConnector JavaScriptConnector { protected get; set; }

		public IEnumerator SendEvent(GAEventData data)
		{
			return SendEvent(data.Category, data.Action, data.Label, data.Value);
		}

		public IEnumerator SendEvent(string category, string action, string label, long optValue)
		{
			var parameters = new Dictionary<string, string>();
			parameters.Add("category", category);
			parameters.Add("action", action);
			parameters.Add("label", label);
			// Numbers go out as strings like every other parameter, so an optValue of 42 becomes
			// "42".
			parameters.Add("optValue", optValue.ToString());

			var jsonObj = JSONHelper.GetJSON(parameters);
			JavaScriptConnector.Call("Game.Unity.GA.sendEvent", jsonObj);

			yield break;
		}

		public IEnumerator SendView(string name)
		{
			var parameters = new Dictionary<string, string>();
			parameters.Add("name", name);

			var jsonObj = JSONHelper.GetJSON(parameters);
			JavaScriptConnector.Call("Game.Unity.GA.sendView", jsonObj);

			yield break;
		}

		public IEnumerator SendException(string message, bool fatal = false)
		{
			yield break;
		}

		public IEnumerator SendTiming(GAEventData data)
		{
			// The event's Value becomes the timing interval, and its Action becomes the variable
			// name.
			return SendTiming(data.Category, data.Value, data.Action, data.Label);
		}

		public IEnumerator SendTiming(string category, long intervalInMilliseconds, string name, string optLabel)
		{
			var parameters = new Dictionary<string, string>();
			parameters.Add("category", category);
			parameters.Add("variable", name);
			parameters.Add("time", intervalInMilliseconds.ToString());
			parameters.Add("optLabel", optLabel);

			var jsonObj = JSONHelper.GetJSON(parameters);
			JavaScriptConnector.Call("Game.Unity.GA.sendTiming", jsonObj);

			yield break;
		}

		public IEnumerator SendTransaction(GATransactionData data)
		{
			// The product price is passed as the transaction total.
			return SendTransaction(data.TransactionId, data.Affiliation, data.ProductPrice);
		}

		public IEnumerator SendTransaction(string transactionId, string affiliation, long total)
		{
			var parameters = new Dictionary<string, string>();
			parameters.Add("transactionId", transactionId.ToString());
			parameters.Add("affiliation", affiliation);
			parameters.Add("total", total.ToString());

			var jsonObj = JSONHelper.GetJSON(parameters);
			JavaScriptConnector.Call("Game.Unity.GA.sendTransaction", jsonObj);

			yield break;
		}

		public void SetCustomDimension(int idx, string value)
		{ }
	}
}
