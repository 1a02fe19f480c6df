/*
 * Handles the reading of a notice, given the notice and an accepted flag.
 */
using Commons.Models.Notices;

namespace Calnorex.Commons.Services.Notices.Processors {
    public interface INoticeProcessor {
        void Read(Notice notice, bool accepted);
    }
}
