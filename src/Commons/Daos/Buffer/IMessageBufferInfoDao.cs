/*
 * Persistence contract to read, insert and update MessageBufferInfo; Get takes no key.
 */
using Commons.Backend.Messages.Buffer;

namespace Commons.Daos.Buffer {
	public interface IMessageBufferInfoDao {
		MessageBufferInfo Get();
		void Insert(MessageBufferInfo bufferInfo);
		void Update(MessageBufferInfo bufferInfo);
	}
}
