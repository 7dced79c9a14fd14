/*
 * Event arguments for TableAdapter: one lets a Before handler cancel the write, the other carries
 * the old and new record state.
 */
using System;

namespace Obberel.DI
{
    public class TableAdapterEventArgs : EventArgs
    {
        /// <summary>Cancela a gravação quando marcado num evento Before.</summary>
        public bool Cancel { get; set; }
    }

    public class ChangeStateEventArgs : EventArgs
    {
        /// <summary>
        /// The StateRecord setter builds this only when the state really changes.
        /// </summary>
        public ChangeStateEventArgs(eState oldState, eState newState)
        {
            OldState = oldState;
            NewState = newState;
        }

        public eState OldState { get; }
        public eState NewState { get; }
    }
}
