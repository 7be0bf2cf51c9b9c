// Stand-in for Firebase (Firebase.FirebaseApp): the dependency check always answers Available.

using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableDisabled,
        UnavailableInvalid,
        UnavailableMissing,
        UnavailablePermission,
        UnavailableUpdating,
        UnavailableUpdaterequired,
        UnavailableOther,
    }

    public class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            // Returns an already finished task; Firebase's check runs asynchronously and can
            // report other statuses.
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}
