// Stand-in for Unity's networking (UNet, UnityEngine.Networking) and its matchmaking server: a host
// in this process with its connections, and one in-memory list of matches; no real network.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Networking.Match;

namespace UnityEngine.Networking
{
    public class NetworkConnection
    {
    }

    public static class NetworkServer
    {
        public static bool active;
        static List<NetworkConnection> all, local;

        public static List<NetworkConnection> connections => all ??= new List<NetworkConnection>();

        /// <summary>The host's own client; remote players are in connections alone.</summary>
        public static List<NetworkConnection> localConnections => local ??= new List<NetworkConnection>();
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public bool isLocalPlayer { get; internal set; }
    }

    public class NetworkManager : MonoBehaviour
    {
        public GameObject playerPrefab;
        public NetworkMatch matchMaker;
        public string matchName = "default";
        GameObject LocalPlayer;

        /// <summary>
        /// Nothing listens on a port here: the host records one connection in both lists and spawns
        /// the player in the same call, unlike UNet, which starts a server and a client over the
        /// network.
        /// </summary>
        public void StartHost(MatchInfo info = null)
        {
            NetworkServer.active = true;
            NetworkServer.connections.Add(new NetworkConnection());
            NetworkServer.localConnections.Add(NetworkServer.connections[^1]);
            StartClient(info);
        }

        public void StartClient(MatchInfo info)
        {
            LocalPlayer = Instantiate(playerPrefab);
            LocalPlayer.GetComponent<NetworkBehaviour>().isLocalPlayer = true;
        }

        public void StopHost()
        {
            Destroy(LocalPlayer);
            NetworkServer.active = false;
            NetworkServer.connections.Clear();
            NetworkServer.localConnections.Clear();
        }

        public void StartMatchMaker() => matchMaker ??= new NetworkMatch();
    }
}

namespace UnityEngine.Networking.Match
{
    public delegate void DataResponseDelegate<T>(bool success, string extendedInfo, T responseData);

    public class MatchInfo
    {
        public ulong networkId;
    }

    public class MatchInfoSnapshot
    {
        public ulong networkId;
        public string name;
        public int currentSize, maxSize;
    }

    public class NetworkMatch
    {
        static List<MatchInfoSnapshot> matches;

        static List<MatchInfoSnapshot> Matches => matches ??= new List<MatchInfoSnapshot>();

        /// <summary>
        /// The callback runs before this method returns, unlike UNet's matchmaker, which answers
        /// later from a web request.
        /// </summary>
        public void ListMatches(int startPageNumber, int resultPageSize, string matchNameFilter, bool filterOutPrivateMatchesFromResults, int eloScoreTarget, int requestDomain, DataResponseDelegate<List<MatchInfoSnapshot>> callback)
        {
            callback(true, "", Matches.Where(m => m.name.Contains(matchNameFilter)).Skip(startPageNumber * resultPageSize).Take(resultPageSize).ToList());
        }

        public void CreateMatch(string matchName, uint matchSize, bool matchAdvertise, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForMatch, int requestDomain, DataResponseDelegate<MatchInfo> callback)
        {
            MatchInfoSnapshot match = new MatchInfoSnapshot { networkId = (ulong)Matches.Count + 1, name = matchName, currentSize = 1, maxSize = (int)matchSize };
            Matches.Add(match);
            callback(true, "", new MatchInfo { networkId = match.networkId });
        }

        public void JoinMatch(ulong netId, string matchPassword, string publicClientAddress, string privateClientAddress, int eloScoreForClient, int requestDomain, DataResponseDelegate<MatchInfo> callback)
        {
            MatchInfoSnapshot match = Matches.Find(m => m.networkId == netId);
            if (match == null || match.currentSize >= match.maxSize)
            {
                callback(false, "No room in match " + netId, null);
                return;
            }
            match.currentSize++;
            callback(true, "", new MatchInfo { networkId = netId });
        }
    }
}
