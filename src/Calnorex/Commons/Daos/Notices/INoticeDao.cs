/*
 * Declares storage for notices keyed by a long id, with listing, single lookup, insert, update,
 * deletion by id and deletion of all.
 */
using System.Collections.Generic;
using Commons.Models.Notices;

namespace Calnorex.Commons.Daos.Notices {
    public interface INoticeDao {
        IEnumerable<Notice> GetAll();
        Notice Get(long id);
        void Insert(Notice notice);
        void Update(Notice notice);
        void Delete(long id);
        void DeleteAll();
    }
}
