/*
 * Returns an integer advance for a given task definition.
 */
using Commons.Models.Goals.Definitions;

namespace Commons.Services.Goals
{
    public interface IRetroactiveTaskProcessor
    {
        int GetTaskAdvance(TaskDefinition taskDefinition);
    }
}
