/*
 * Records happenings by id and integer type, with optional info, and returns their counts.
 */
using System.Collections.Generic;
namespace Commons.Services.Happenings
{
    public interface IHappeningService
    {
        int GetCount(int happeningId, int type);

        void Happened(int happeningId, int type, Dictionary<string, object> info = null);
    }
}
