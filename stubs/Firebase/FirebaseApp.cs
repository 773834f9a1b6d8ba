// Stand-in for Firebase's app entry: the dependency check, which always finds what it needs here.
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available, UnavailableOther
    }

    public class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}
