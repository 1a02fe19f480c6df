/*
 * Holds referrer details: an install flag plus channel, tag, medium, content and reference
 * strings. It provides one shared empty instance, an emptiness check, and export of a subset of
 * the fields to a dictionary with short keys.
 */
using System.Collections.Generic;

namespace Commons.Models.Referrer
{
    public class ReferrerData
    {
        /// <summary>
        /// Shared instance with every string empty and IsInstall false, so its IsEmpty is true.
        /// </summary>
        public static readonly ReferrerData EMPTY =
            new ReferrerData(
                isInstall: false,
                channel: string.Empty, 
                tag: string.Empty, 
                medium: string.Empty,
                content: string.Empty,
                reference: string.Empty
            );

        public ReferrerData(bool isInstall, string channel, string tag, string medium, string content, string reference)
        {
            IsInstall = isInstall;
            Channel = channel;
            Tag = tag;
            Medium = medium;
            Content = content;
            Ref = reference;
        }

        public bool IsInstall { get; private set; }

        public string Channel { get; private set; }

        public string Tag { get; private set; }

        public string Medium { get; private set; }

        public string Content { get; private set; }

        public string Ref { get; private set; }

        /// <summary>
        /// Only Channel and Tag decide this, so data that has only Medium, Content or Ref set still
        /// counts as empty.
        /// </summary>
        public bool IsEmpty { get { return string.IsNullOrEmpty(Channel) && string.IsNullOrEmpty(Tag);}}

        /// <summary>
        /// Exports only Channel, Tag and Ref, under keys "c", "t" and "r"; Medium, Content and
        /// IsInstall are left out. Null strings become null dictionary values.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict.Add("c", Channel);
            dict.Add("t", Tag);
            dict.Add("r", Ref);
            return dict;            
        }

        public override string ToString()
        {
            return string.Format("[ReferrerData: Channel={0}, Tag={1}, Medium={2}, Content={3}, Ref={4}]", Channel, Tag, Medium, Content, Ref);
        }
    }
}
