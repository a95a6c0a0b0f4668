/*
 * Plays sound files through the Windows MCI API in winmm.dll. A worker thread started by the
 * constructor drains a queue of sound types, sleeping 50 ms when it is empty. Each sound, queued
 * or from PlaySuccess, plays on a new thread of its own, so neither callers nor the queue wait for
 * playback.
 */
using System.Collections.Concurrent;
using System.Runtime.InteropServices;
using System.Threading;

namespace TORRATOR
{
    public enum SoundType
    {
        ATTACK,
        FEED
    }

    public static class MciPlay
    {
        [DllImport("winmm.dll", ExactSpelling = true, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Unicode)]
        static extern int mciExecute(string command);

        /// <summary>
        /// Each sound plays on its own thread, so the thread id keeps the alias of sounds that
        /// overlap apart. The device is closed once the sound has played.
        /// </summary>
        public static void Play(string url)
        {
            string alias = "mp3_" + Thread.CurrentThread.ManagedThreadId;
            mciExecute("open \"" + url + "\" alias " + alias);
            mciExecute("play " + alias + " wait");
            mciExecute("close " + alias);
        }
    }

    public class SoundPlayer
    {
        ConcurrentQueue<SoundType> _Queue;

        private void WorkQueue()
        {
            while(true)
            {
                if (_Queue.TryDequeue(out SoundType sound))
                {
                    switch(sound)
                    {
                        case SoundType.ATTACK:
                            Play("Resource/Attack.mp3");
                            break;
                        case SoundType.FEED:
                            Play ("Resource/Feed.mp3");
                            break;
                    }
                } else
                {
                    //nothing to play currently,
                    //sleep to prevent CPU overuse
                    Thread.Sleep(50);
                }
            }
        }

        private void DoPlay(string url)
        {
            try
            {
                MciPlay.Play(url);
            } finally
            {
                // Runs even when MCI throws, holding the thread for 100 ms after each sound.
                Thread.Sleep(100);
            }
            
        }

        public SoundPlayer()
        {
            _Queue = new ConcurrentQueue<SoundType>();
            // Threads are foreground by default, so this loop keeps the process alive.
            new Thread(WorkQueue).Start();
        }

        public void Play(string url)
        {
            new Thread(() => DoPlay(url)).Start();
        }

        public void Enqueue(SoundType sound)
        {
            // ConcurrentQueue lets the game thread enqueue while the worker dequeues.
            _Queue.Enqueue(sound);
        }

        public void PlaySuccess()
        {
            // Bypasses the queue and starts playback at once.
            new Thread(() => DoPlay("Resource/Success.mp3")).Start();
        }
        
    }
}
