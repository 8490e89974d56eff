/*
 * Holds outgoing commands in a first-in, first-out queue until the sender thread takes them, and
 * turns a taken command into bytes through the inherited SetProtocolElement. AddSeedProtocolCache
 * refuses a command whose Index and State match one still waiting, so a repeated request returns
 * false until the earlier one is dequeued. A single lock covers queueing, dequeuing, encoding and
 * clearing, so callers and the sender can be on different threads.
 */
using elreTra.ProtocolArgs;
using elreTra.ProtocolParser;
using System;
using System.Collections.Generic;
using System.Linq;

namespace elreTra.LotterySer
{
    public class SeedProtocolParser : ProtocolParserCore
    {
        private object _sendBufferLock;
        private Queue<CommandToken> _sendCommandPack { get; set; }

        public SeedProtocolParser()
        {
            _sendCommandPack = new Queue<CommandToken>();
            _sendBufferLock = new object();
        }
        public bool AddSeedProtocolCache(CommandToken command)
        {
            lock (_sendBufferLock)
            {
                // Duplicate test on Index plus State; for example Index 5 with State null is
                // refused while Index 5 with State "" is still queued.
                if (_sendCommandPack.FirstOrDefault(a => command.Index == a.Index && StringEquals(command.State, a.State)) == null)
                {
                    this._sendCommandPack.Enqueue(command);
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Treats null and empty as the same State; otherwise it is an ordinal, case-sensitive
        /// comparison.
        /// </summary>
        private bool StringEquals(string a, string b)
        {
            if (string.IsNullOrEmpty(a) && string.IsNullOrEmpty(b))
            {
                return true;
            }
            return string.Equals(a, b);
        }

        public bool GetFirstSeedCommandToken(ref CommandToken command)
        {
            lock (_sendBufferLock)
            {
                // On an empty queue the ref argument is left as passed and false tells the caller
                // to stop waiting.
                if (_sendCommandPack.Count >= 1)
                {
                    command = this._sendCommandPack.Dequeue();
                    return true;
                }
                return false;
            }
        }

        public byte[] ToSeedProtocol(CommandToken command)
        {
            lock (_sendBufferLock)
            {
                return this.SetProtocolElement(command);
            }
        }

        public void Dispose()
        {
            lock (_sendBufferLock)
            {
                // Commands still queued are dropped without being encoded or reported.
                this._sendCommandPack.Clear();
            }
        }
    }
}
