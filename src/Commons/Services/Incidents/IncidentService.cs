using Commons.Daos.Incidents;

namespace Commons.Services.Incidents
{
    /// <summary>
    /// Records incidents through the IncidentDao. A code is recorded once per run; a repeat is
    /// skipped unless always is set.
    /// </summary>
    public class IncidentService : IIncidentService
    {
        public IIncidentDao IncidentDao;

        private readonly System.Collections.Generic.HashSet<string> saved = new System.Collections.Generic.HashSet<string>();

        public void SaveIncident(string code, string info, bool always = false)
        {
            if (!saved.Add(code) && !always)
            {
                return;
            }
            Debug.LogFormat("Incident {0}: {1}", code, info);
            IncidentDao.Save(code, info, always);
        }
    }
}
