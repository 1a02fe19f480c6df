/*
 * Saves an incident code with info; the always flag defaults to false.
 */
namespace Commons.Services.Incidents
{
    public interface IIncidentService
    {
        void SaveIncident(string code, string info, bool always = false);
    }
}
