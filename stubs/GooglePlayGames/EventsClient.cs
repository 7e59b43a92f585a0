// Stand-in for Google Play Games' events client: each event's count is kept here, in memory.
using System.Collections.Generic;

namespace GooglePlayGames.BasicApi
{
    public class EventsClient
    {
        private readonly Dictionary<string, uint> counts = new Dictionary<string, uint>();

        public void IncrementEvent(string eventId, uint steps)
        {
            counts[eventId] = GetCount(eventId) + steps;
        }

        /// <summary>
        /// The steps added to eventId so far (0 if none).
        /// </summary>
        public uint GetCount(string eventId)
        {
            return counts.ContainsKey(eventId) ? counts[eventId] : 0;
        }
    }
}
