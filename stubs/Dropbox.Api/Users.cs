// Stand-in for Dropbox.Api.Users (package not served): the signed-in account and its space usage, from the local
// store's settings and the size of its folder (LocalStore.cs).
using System.Threading.Tasks;

namespace Dropbox.Api.Users
{
    public sealed class FullAccount
    {
        public string AccountId { get; internal set; }
        public string Email { get; internal set; }
    }

    public sealed class SpaceUsage
    {
        public ulong Used { get; internal set; }
        public SpaceAllocation Allocation { get; internal set; }
    }

    public abstract class SpaceAllocation
    {
        public bool IsIndividual => this is Individual;
        public Individual AsIndividual => this as Individual;
        public Team AsTeam => this as Team;

        public sealed class Individual : SpaceAllocation
        {
            public Individual(IndividualSpaceAllocation value) => Value = value;
            public IndividualSpaceAllocation Value { get; }
        }

        public sealed class Team : SpaceAllocation
        {
            public Team(TeamSpaceAllocation value) => Value = value;
            public TeamSpaceAllocation Value { get; }
        }
    }

    public sealed class IndividualSpaceAllocation
    {
        public ulong Allocated { get; internal set; }
    }

    public sealed class TeamSpaceAllocation
    {
        public ulong Used { get; internal set; }
        public ulong Allocated { get; internal set; }
    }
}

namespace Dropbox.Api.Users.Routes
{
    public sealed class UsersUserRoutes
    {
        private readonly LocalStore _store;

        internal UsersUserRoutes(LocalStore store) => _store = store;

        /// <summary>
        /// The id here follows the e-mail setting, whereas Dropbox gives each account a fixed
        /// opaque id.
        /// </summary>
        public Task<FullAccount> GetCurrentAccountAsync() => Task.Run(() =>
            new FullAccount { Email = _store.Email, AccountId = "dbid:" + _store.Email.ToLowerInvariant() });

        /// <summary>
        /// The allocation is always individual here, whereas Dropbox reports a team allocation for
        /// team members.
        /// </summary>
        public Task<SpaceUsage> GetSpaceUsageAsync() => Task.Run(() => new SpaceUsage
        {
            Used = _store.Used,
            Allocation = new SpaceAllocation.Individual(new IndividualSpaceAllocation { Allocated = _store.Allocation })
        });
    }
}
