/*
 * Keeps supernets in a collection keyed by name and gives each added supernet a free name, adding
 * "-1", "-2" and so on when its key is already taken. The collection listens to each member's
 * NameChanged event so a renamed supernet is filed again under its new name. Direct removal
 * through Clear, RemoveKey or RefreshKeys throws, so supernets leave only through RipOut. Error
 * and warning observers attached to the collection are passed to every supernet, present or added
 * later. NCSuperNetNameGenerator builds a supernet name from its member nets by ranking how well
 * each net suits naming.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.Common;
using MELMELIA.Errors;

namespace MELMELIA.NetClasses
{
    public class NCSuperNetCollection : KeyedCollection<string, NCSuperNet>, IErrorAndWarningObservable
    {
        /// <summary>
        /// Observers kept here are attached to each supernet that Add receives later, so new
        /// members report to the same observers as the old ones.
        /// </summary>
        private readonly ErrorAndWarningObserverList m_observers = new ErrorAndWarningObserverList();

        public NCSuperNetCollection() : base(n => n.Name)
        {
        }

        public override void Add(NCSuperNet snet)
        {
            // On a clash the suffix counts up until a free key turns up; for example, if "VCC" and
            // "VCC-1" are both taken, the supernet is renamed "VCC-2".
            if (ContainsKey(snet.Key))
            {
                var key = snet.Key;
                int ind = 1;
                var s = key;
                while (ContainsKey(s))
                {
                    s = $"{key}-{ind++}";
                }

                snet.RenameNet(s);
            }
            // The handler is subscribed only after the rename above, so that rename cannot reach
            // SuperNetNameChanged through this subscription.
            snet.NameChanged += SuperNetNameChanged;
            base.Add(snet);
            m_observers.AttachAllTo(snet);
        }

        public bool Attach(IErrorAndWarningObserver observer)
        {
            // Existing supernets get the observer at once; storing it in m_observers covers
            // supernets added afterwards.
            foreach (var snet in this)
            {
                snet.Attach(observer);
            }

            return m_observers.Add(observer);
        }

        internal void RipOut(NCSuperNet net)
        {
            // Calls base.RemoveKey because the override below always throws; the handler is then
            // dropped so later renames of the removed net leave this collection alone.
            base.RemoveKey(SelectKey(net));
            net.NameChanged -= SuperNetNameChanged;
        }

        public override void Clear()
        {
            const string message = "Not valid to remove supernets from collection directly - Dismantle() or RemoveConnector() from supernet";
            throw new InvalidOperationException(message);
        }

        public override bool RemoveKey(string key)
        {
            const string message = "Not valid to remove supernets from collection directly - Dismantle() or RemoveConnector() from supernet";
            throw new InvalidOperationException(message);
        }

        public override void RefreshKeys()
        {
            const string message = "Not valid to remove supernets from collection directly - Dismantle() or RemoveConnector() from supernet";
            throw new InvalidOperationException(message);
        }
        
        /// <summary>
        /// Finds the supernet under its old name, removes that entry through the base class and
        /// unsubscribes, so the Add call subscribes exactly once again. Add also gives a suffixed
        /// name if the new name clashes with another member.
        /// </summary>
        private void SuperNetNameChanged(object sender, NCNetBase.NameChangedEventArgs args)
        {
            if (TryGetValue(args.OldName, out var snet))
            {
                base.RemoveKey(args.OldName);
                snet.NameChanged -= SuperNetNameChanged;
                Add(snet);
            }
        }
    }

    internal static class NCSuperNetNameGenerator
    {
        /// <summary>
        /// Keeps the nets with the best, that is lowest, rank seen so far: an equal rank joins the
        /// list and a better rank clears it first. Poor nets also join because bestRank starts at
        /// Poor. For a power or ground winner only the net with the most directly connected pins
        /// names the supernet; ties go to the earliest net, since OrderByDescending is stable.
        /// Otherwise every best-ranked name is joined with "-", so two well-named standard-board
        /// nets "A" and "B" give "A-B".
        /// </summary>
        public static string Generate(IEnumerable<NCNet> memberNets)
        {
            var goodRankNets = new List<NCNet>();

            var bestRank = ContributionRank.Poor;
            foreach (var net in memberNets)
            {
                var rank = RankNetForNameContribution(net);

                if (rank == bestRank)
                {
                    goodRankNets.Add(net);
                }
                else if (rank < bestRank)
                {
                    goodRankNets.Clear();
                    goodRankNets.Add(net);
                    bestRank = rank;
                }
            }

            if (MatchIsPowerGround(bestRank))
            {
                var netToUse = goodRankNets
                    .OrderByDescending(n => n.DirectlyConnectedPins.Count)
                    .First();
                return netToUse.Name;
            }

            return goodRankNets.Select(n => n.Name).StringJoin("-");
        }

        private static ContributionRank RankNetForNameContribution(NCNet net)
        {
            // Power or ground category outranks every board test, whatever board the net is on.
            bool isPowerOrGround = net.UnderlyingCategory.IsPowerGround();
            bool nameIsNice = NetNames.HasGoodNetName(net);

            if (isPowerOrGround)
            {
                if (!nameIsNice)
                {
                    return ContributionRank.PowerGround;
                }
                else
                {
                    return ContributionRank.PowerGroundAndGoodName;
                }
            }

            var board = net.Board;
            var netIsOnStandardBoard = !IsBoardOfType(board, BoardType.MulticoreDevice) && !IsBoardOfType(board, BoardType.ExternalMask);
            var netIsNotOnTestFixture = !IsBoardOfType(board, BoardType.TestFixture);

            if (netIsOnStandardBoard && netIsNotOnTestFixture)
            {
                if (!nameIsNice)
                {
                    return ContributionRank.OnStandardBoard;
                }
                else
                {
                    return ContributionRank.OnStandardBoardAndGoodName;
                }
            }

            // Reached only when the net is on a standard board but is also on a test fixture,
            // since the branch above took the non-fixture case.
            if (netIsOnStandardBoard)
            {
                if (!nameIsNice)
                {
                    return ContributionRank.OnStandardOrTestFixture;
                }
                else
                {
                    return ContributionRank.OnStandardOrTestFixtureBoardAndGoodName;
                }
            }

            if (nameIsNice)
            {
                return ContributionRank.HasGoodNameOnly;
            }
            else
            {
                return ContributionRank.Poor;
            }
        }

        private static bool IsBoardOfType(NCBoard board, BoardType boardType)
        {
            // ExternalMask is matched through the board's IsExternalHardware flag; every other
            // type is compared with board.Type.
            return boardType == BoardType.ExternalMask ? board.IsExternalHardware : board.Type == boardType;
        }

        private static bool MatchIsPowerGround(ContributionRank rank)
        {
            return rank == ContributionRank.PowerGround || rank == ContributionRank.PowerGroundAndGoodName;
        }

        /// <summary>
        /// The numeric order is the ranking, lower being better, because Generate compares ranks
        /// with "&lt;"; reordering members changes which nets name a supernet.
        /// </summary>
        private enum ContributionRank
        {
            PowerGroundAndGoodName = 0,
            PowerGround = 1,
            OnStandardBoardAndGoodName = 2,
            OnStandardBoard = 3,
            OnStandardOrTestFixtureBoardAndGoodName = 4,
            OnStandardOrTestFixture = 5,
            HasGoodNameOnly = 6,
            Poor = 7,
        }
    }
}
