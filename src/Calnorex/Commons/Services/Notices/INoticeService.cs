using System.Collections.Generic;
using Commons.Models.Notices;

namespace Calnorex.Commons.Services.Notices {
    /// <summary>
    /// Reads and stores notices; reading a notice also sends it on for processing.
    /// </summary>
    public interface INoticeService {

        /// <summary>
        /// Gets the notice with the given id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        Notice GetNotice(long id);

        /// <summary>
        /// Finds the notices filtered by their types.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        IEnumerable<Notice> FindNotices(params int[] type);

        /// <summary>
        /// Sets a read state to a notice and dispatches it process.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="accepted"></param>
        void ReadNotice(long id, bool accepted);

        /// <summary>
        /// Stores a list of notices in the persistence layer.
        /// </summary>
        /// <param name="notices"></param>
        void SaveNotices(IEnumerable<Notice> notices);
    }
}
