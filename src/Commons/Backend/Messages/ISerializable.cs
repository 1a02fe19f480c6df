/*
 * Contract for objects that convert themselves to and from byte arrays.
 */
namespace Commons.Backend.Messages {
	public interface ISerializable {
		byte[] Serialize();
		void Deserialize(byte[] bytes);
	}
}
