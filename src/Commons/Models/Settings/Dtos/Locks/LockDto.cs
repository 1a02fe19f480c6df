/*
 * Maps a lock element: the unlock conditions it inherits, an id, an id-ref reference and an
 * optional buyable element.
 */
using System;
using System.Xml.Serialization;
namespace Commons.Models.Settings.Dtos.Locks {
	public class LockDto : UnlockConditionsDto {

		[XmlAttribute(AttributeName="id")]
		public int Id {get; set;}

		[XmlAttribute(AttributeName="id-ref")]
		public int IdRef {get; set;}

        [XmlElement(ElementName="buyable", Namespace="http://www.calnorex.com/schema/game/commerce")]
        public BuyableDto Buyable {get; set;}

		public LockDto(): base() {
			// Id starts at -1, so a lock with no id attribute can be told apart from a lock with
			// id 0.
			Id = -1;
		}
	}
}
