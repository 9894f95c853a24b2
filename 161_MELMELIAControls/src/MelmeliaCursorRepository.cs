/*
 * Builds custom cursors from embedded cursor-file bytes the first time each is asked for, and
 * caches them by name, so later calls to the same getter return the same Cursor instance. Dispose
 * releases every cached cursor and empties the cache. The repository therefore owns the cursors it
 * hands out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using MELMELIA.Controls.Properties;

namespace MELMELIA.Controls {
    public class MelmeliaCursorRepository : IDisposable {

        private bool m_isDisposed;
        private readonly Dictionary<string, Cursor> m_openCursorReferences = new Dictionary<string, Cursor>();

        public Cursor Hand => GetCursor("Hand", Resources.Hand);

        public Cursor Grab => GetCursor("Grab", Resources.Grab);

        public Cursor ZoomIn => GetCursor("ZoomIn", Resources.ZoomIn);

        public Cursor ZoomOut => GetCursor("ZoomOut", Resources.ZoomOut);

        /// <summary>
        /// On a cache miss the stream is only needed while the Cursor is constructed, so it is
        /// disposed at once. Each getter passes a fixed name, which ties it to one cache entry.
        /// </summary>
        private Cursor GetCursor(string name, byte[] cursorFile) {

            if (!this.m_openCursorReferences.TryGetValue(name, out Cursor cursor)) {

                using (var ms = new MemoryStream(cursorFile)) {
                    cursor = new Cursor(ms);
                }

                this.m_openCursorReferences.Add(name, cursor);
            }

            return cursor;
        }

        public void Dispose() {
            this.Dispose(true);
        }

        protected virtual void Dispose(bool disposing) {
            // Cleanup runs at most once, and only for a Dispose(true) call made before the flag is
            // set.
            if (!this.m_isDisposed && disposing) {

                foreach (KeyValuePair<string, Cursor> kvp in this.m_openCursorReferences) {
                    if (kvp.Value != null) {
                        kvp.Value.Dispose();
                    }
                }

                this.m_openCursorReferences.Clear();
            }
            this.m_isDisposed = true;
        }
    }
}
