/*
 * Follows or unfollows a user by id, returning an OperationResult.
 */
using Commons.Commands.Results;

namespace Commons.Services.Neighbors
{
    public interface INeighborService
    {
        OperationResult FollowUser(long userId);

        OperationResult UnfollowUser(long userId);
    }
}
