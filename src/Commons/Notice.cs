/*
 * Notice record holding an id, the sender's Telrilor id, a read count, a numeric type and a
 * free-form info dictionary, all set once in the constructor behind private setters.
 */
using System;
using System.Collections.Generic;

namespace Commons
{
    namespace Models
    {
        namespace Notices
        {
            public class Notice
            {
                public Notice(long id, long senderTelrilorId, int readCount, int type, Dictionary<string, object> info)
                {
                    Id = id;
                    SenderTelrilorId = senderTelrilorId;
                    ReadCount = readCount;
                    Type = type;
                    // The dictionary is kept by reference, so the caller's later edits to it show
                    // up in Info.
                    Info = info;
                }

                public long Id { get; private set; }
                public long SenderTelrilorId { get; private set; }
                public int ReadCount { get; private set; }
                public int Type { get; private set; }
                public Dictionary<string, object> Info { get; private set; }
            }
        }
    }
}
