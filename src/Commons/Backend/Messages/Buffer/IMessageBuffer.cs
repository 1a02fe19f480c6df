/*
 * Contract for a store of deferred messages that are written singly and read in batches by count,
 * with sequence and version counters.
 */
using System.Collections.Generic;

namespace Commons.Backend.Messages.Buffer {
	public interface IMessageBuffer {
		void Create();
		bool Exists();
		void Write(IDeferredMessage message);
		IEnumerable<IDeferredMessage> Read(int count);
		void Apply(int sequence);
		void Reset();
		void Clear();

		int Count { get; }
		int Sequence { get; }
		int Version { get; }

		void UpdateSequence(int sequence);
	}
}
