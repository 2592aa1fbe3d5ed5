/*
 * Decides whether a node may move from one lifecycle status to another, using one lookup table for
 * local edits and another for updates arriving from the cloud. Node.SetStatus calls it and throws
 * when it returns false.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Autodesk.DataExchange.SchemaObjects.Assets
{
    internal static class StatusTransitionValidator
    {
        /// <summary>
        /// Local table: for example Created may go to ModifiedLocal or DeletedLocal but not
        /// straight to Deleted, and CreatedLocal may only go to Created.
        /// </summary>
        private static readonly ConcurrentDictionary<Status, HashSet<Status>> ValidTransitions = new ConcurrentDictionary<Status, HashSet<Status>>(new Dictionary<Status, HashSet<Status>>
    {
        { Status.CreatedLocal, new HashSet<Status> { Status.Created } },
        { Status.ModifiedLocal, new HashSet<Status> { Status.Modified, Status.DeletedLocal } },
        { Status.DeletedLocal, new HashSet<Status> { Status.ModifiedLocal, Status.Deleted } },
        { Status.Created, new HashSet<Status> { Status.ModifiedLocal, Status.DeletedLocal } },
        { Status.Modified, new HashSet<Status> { Status.ModifiedLocal, Status.DeletedLocal } },
        { Status.Deleted, new HashSet<Status> {  Status.CreatedLocal } }
    });

        /// <summary>
        /// The cloud table has no entries for ModifiedLocal or DeletedLocal, so with isCloudUpdate
        /// those states fall through to the final return of true.
        /// </summary>
        private static readonly ConcurrentDictionary<Status, HashSet<Status>> ValidCloudTransition = new ConcurrentDictionary<Status, HashSet<Status>>(new Dictionary<Status, HashSet<Status>>
        {
          { Status.CreatedLocal, new HashSet<Status> { Status.Created, Status.Modified,Status.Deleted } },
          { Status.Created, new HashSet<Status> { Status.Created, Status.Modified,Status.Deleted } },
          { Status.Modified, new HashSet<Status> { Status.Modified, Status.Deleted,Status.Created } },
          { Status.Deleted, new HashSet<Status> { Status.Deleted,Status.Modified,Status.Created } }
    });

        public static bool IsValidTransition(Status currentStatus, Status newStatus, bool isCloudUpdate)
        {
            if (currentStatus == newStatus)
            {
                return true; // Same status transition is always valid
            }
            
            // isCloudUpdate picks exactly one table. Example: Deleted to CreatedLocal returns true
            // when isCloudUpdate is false, but false when it is true.
            if (!isCloudUpdate && ValidTransitions.TryGetValue(currentStatus, out var validStatuses))
            {
                return validStatuses.Contains(newStatus);
            }

            if (isCloudUpdate && ValidCloudTransition.TryGetValue(currentStatus, out var validCloudStatuses))
            {
                return validCloudStatuses.Contains(newStatus);
            }

            return true; // Unknown currentStatus = allow all transitions
        }
    }
}
