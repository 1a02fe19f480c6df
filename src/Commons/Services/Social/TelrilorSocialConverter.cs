/*
 * Translates between social-network ids and numeric ids by posting forms to
 * GameSettings.ToTelrilorIdsUrl and GameSettings.ToSocialIdsUrl. Each public call checks its
 * callback, then runs a coroutine on CoroutineRunner, which must be assigned first. Results come
 * back through the callback, which gets null on any failure. MapSocialNetworkName and
 * RemapSocialNetworkName convert SocialNetwork values to and from the network names used in the
 * JSON.
 */
using Commons.Models.Settings;
using Commons.Models.Social;
using Commons.Services.Unity;
using Commons.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Commons.Services.Social
{
    public class TelrilorSocialConverter
    {
        public ICoroutineRunner CoroutineRunner;

        public TelrilorSocialConverter()
        {
        }

        public void ToTelrilorId(SocialNetwork net, IList<string> socialIds, Action<IList<long>> callback)
        {
            // A null callback throws at once, before any request starts.
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }
            this.CoroutineRunner.Execute(ToTelrilorIdCall(net, socialIds, callback));
        }

        private IEnumerator ToTelrilorIdCall(SocialNetwork net, IList<string> socialIds, Action<IList<long>> callback)
        {
            var ids = new JSONObject();
            // The ids field carries a JSON object with the network name under net and the social
            // ids under ids.
            ids.Add("net", new JSONValue(MapSocialNetworkName(net)));
            ids.Add("ids", JSONHelper.GetJSONValue(socialIds));

            var form = new WWWForm();
            form.AddField("v_gc", GameSettings.GameCodeTelrilor);
            form.AddField("v_sid", string.Empty);
            form.AddField("ids", ids.ToString());

            var www = new WWW(GameSettings.ToTelrilorIdsUrl, form);
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogErrorFormat("Error fetching toTelrilorId: {0}", www.error);
                callback(null);
                yield break;
            }

            var rawResponse = JSONObject.Parse(www.text);
            // Unparsable text and a missing ids array both end with a null callback.
            var jTelrilorIds = rawResponse != null ? rawResponse.GetArray("ids") : null;
            if (jTelrilorIds == null)
            {
                Debug.LogErrorFormat("Error parsing toTelrilorIds: {0}", www.text);
                callback(null);
                yield break;
            }
            // On a count mismatch the callback gets null, as on a transport error.
            if (socialIds.Count != jTelrilorIds.Length)
            {
                Debug.LogErrorFormat("toTelrilorIds count mismatch. Got {0} but expected {1}", jTelrilorIds.Length, socialIds.Count);
                callback(null);
                yield break;
            }

            // Positions match socialIds: an entry that is not a number becomes 0 rather than being
            // dropped, so index i still belongs to socialIds[i]. For returned entries 123 and x
            // the list is 123, 0.
            IList<long> telrilorIds = new List<long>(jTelrilorIds.Length);
            for (var i = 0; i < jTelrilorIds.Length; ++i)
            {
                long telrilorId;
                if (long.TryParse(jTelrilorIds[i].Str, out telrilorId))
                {
                    telrilorIds.Add(telrilorId);
                }
                else
                {
                    telrilorIds.Add(0);
                    Debug.LogFormat("Ignoring temporal or malformed telrilorId: {0}", jTelrilorIds[i].Str);
                }
            }

            callback(telrilorIds);
        }

        public void ToSocialId(long telrilorId, Action<IDictionary<SocialNetwork, string>> callback)
        {
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }
            // Wraps the one id in an array for the batch call. If the reply lacks that id,
            // TryGetValue leaves the dictionary null, so the callback sees null just as on a
            // failed request.
            ToSocialId(new long[] { telrilorId }, delegate(IDictionary<long, IDictionary<SocialNetwork, string>> nets)
            {
                if (nets == null)
                {
                    callback(null);
                    return;
                }
                IDictionary<SocialNetwork, string> socialIdsByNet;
                nets.TryGetValue(telrilorId, out socialIdsByNet);
                callback(socialIdsByNet);
            });
        }

        public void ToSocialId(IList<long> telrilorIds, Action<IDictionary<long, IDictionary<SocialNetwork, string>>> callback)
        {
            if (telrilorIds == null)
            {
                throw new ArgumentNullException("telrilorIds");
            }
            if (callback == null)
            {
                throw new ArgumentNullException("callback");
            }
            this.CoroutineRunner.Execute(ToSocialIdCall(telrilorIds, callback));
        }

        private IEnumerator ToSocialIdCall(IList<long> telrilorIds, Action<IDictionary<long, IDictionary<SocialNetwork, string>>> callback)
        {
            var ids = new JSONObject();
            ids.Add("ids", JSONHelper.GetJSONValue(telrilorIds));

            var form = new WWWForm();
            form.AddField("v_gc", GameSettings.GameCodeTelrilor);
            form.AddField("v_sid", string.Empty);
            form.AddField("ids", ids.ToString());

            var www = new WWW(GameSettings.ToSocialIdsUrl, form);
            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogWarningFormat("Error fetching toSocialId: {0}", www.error);
                callback(null);
                yield break;
            }

            var rawResponse = JSONObject.Parse(www.text);
            if (rawResponse == null)
            {
                Debug.LogWarningFormat("Error parsing JSON: {0}", www.text);
                callback(null);
                yield break;
            }

            IDictionary<long, IDictionary<SocialNetwork, string>> result = new Dictionary<long, IDictionary<SocialNetwork, string>>();
            // Duplicate ids are looked up once. Ids missing from the reply are logged and left
            // out, so the dictionary can hold fewer keys than telrilorIds. If 42 maps to gplus g1,
            // facebook empty and twitter t, the entry for 42 holds only GooglePlus g1, since
            // unknown networks and empty ids are skipped.
            foreach (var telrilorId in telrilorIds)
            {
                if (result.ContainsKey(telrilorId))
                {
                    continue;
                }
                // The reply is one JSON object keyed by each id written as a decimal string.
                var jNet = rawResponse.GetObject("" + telrilorId);
                if (jNet == null)
                {
                    Debug.LogErrorFormat("telrilorId {0} not found in response", telrilorId);
                    continue;
                }
                IDictionary<SocialNetwork, string> nets = new Dictionary<SocialNetwork, string>();
                foreach (var sNet in jNet.Keys)
                {
                    var net = RemapSocialNetworkName(sNet);
                    if (net == null)
                    {
                        continue;
                    }
                    var socialId = jNet.GetString(sNet);
                    if (string.IsNullOrEmpty(socialId))
                    {
                        continue;
                    }
                    nets.Add(net, socialId);
                }
                result.Add(telrilorId, nets);
            }
            callback(result);
        }

        private static string MapSocialNetworkName(SocialNetwork net)
        {
            // GooglePlus is matched by reference and sent as gplus; any other network sends its
            // Name in lower case.
            if ((object)net == (object)SocialNetwork.GooglePlus)
            {
                return "gplus";
            }
            return net.Name.ToLower();
        }

        private static SocialNetwork RemapSocialNetworkName(string net)
        {
            // The inverse for the two networks read back, matched ignoring case. Any other name
            // gives null, and ToSocialIdCall skips it.
            switch (net.ToLower())
            {
                case "gplus":
                    return SocialNetwork.GooglePlus;
                case "facebook":
                    return SocialNetwork.Facebook;
                default:
                    return null;
            }
        }

    }
}
