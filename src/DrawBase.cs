/*
 * Defines the drawing surface the game calls for map redraws, a queued message area, status text,
 * list overlays and path traces. Subclasses supply every output operation, while the message queue
 * and the one-argument SendMessage are shared.
 */
using System.Collections.Generic;

namespace MonoRogue
{
    abstract class DrawBase
    {
        /// <summary>
        /// Shared FIFO of pending message lines; SendMessage fills it and ShowMessage drains it.
        /// </summary>
        protected Queue<string> MessageQueue = new Queue<string>(); 

        /// <summary>
        /// Initiallize runs here, before any derived constructor body.
        /// </summary>
        public DrawBase()
        {
            Initiallize();
        }

        public abstract void Initiallize();
        public abstract void Clear();

        public abstract void NormalDraw(Level level);
        public abstract void FullDraw(Level level);
        public abstract void DebugFullDraw(Level level);

        public void SendMessage(string str)
        {
            SendMessage(str, true);
        }
        public abstract void SendMessage(string str, bool immediate);

        public abstract void ClearMessage();
        public abstract void ShowMessage();
        public abstract void ShowPlayerMessage();

        public abstract void DrawStatus(string str);
        public abstract void DrawStatus(string str, int w, int h, System.ConsoleColor color);

        public abstract void ShowList(List<string> list);
        public abstract void DrawArrowTrace(List<Floor> list);
    }
}
