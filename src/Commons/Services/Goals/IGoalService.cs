using Commons.Models.Goals;
using Commons.Models.Goals.Definitions;
using System.Collections.Generic;
namespace Commons.Services.Goals
{
    /// <summary>
    /// Looks up, activates and shows the player's goals.
    /// </summary>
    public interface IGoalService
    {
        UserGoals FindUserGoals();

        Goal FindGoal(int code);

        /// <summary>
        /// Finds all the goals in a category.
        /// </summary>
        /// <param name="category">Category identifier.</param>
        /// <returns>List of the goals that share the same category.</returns>
        IEnumerable<Goal> FindGoalsByCategory(string category);

        /// <summary>
        /// Checks if there are new goals that should be activated.
        /// </summary>
        /// <param name="analizeExpirableGoals">
        /// If true, the process should also analize expirable goals.
        /// </param>
        void CheckForNewGoals(bool analizeExpirableGoals);

        /// <summary>
        /// Pays to finish one task of a goal with the given buy method.
        /// </summary>
        void BuyGoalTask(int goalCode, int taskCode, string buyMethod);

        void ActivateGoal(int goalCode);

        void ShowGoal(int goalCode);
    }
}
