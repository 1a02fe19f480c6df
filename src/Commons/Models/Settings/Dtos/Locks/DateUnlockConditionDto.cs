/*
 * Holds an unlock condition with from and to attributes kept as text. No date parsing happens
 * here.
 */
using System;
using System.Xml.Serialization;

namespace Commons.Models.Settings.Dtos.Locks {
	public class DateUnlockConditionDto : IUnlockConditionDto {

		[XmlAttribute(AttributeName="from")]
		public String From { get; set; }

		[XmlAttribute(AttributeName="to")]
		public String To { get; set; }

	}
}
