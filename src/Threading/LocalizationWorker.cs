/*
 * Schedules localization jobs from a shared token queue on a background thread. Tokens arrive on
 * TokensQueue, and on every pass the loop does four things: it moves them into Jobs, one job per
 * distinct token; it starts each new job on its own thread; it drops jobs whose threads have
 * ended; and it reports the still-pending tokens to
 * LocalizationManager.SetCurrentTokenLocalization. Setting ForceTermination ends the loop, after
 * which the started jobs left are aborted. Jobs and TokensQueue are each guarded by a lock on
 * themselves, and Abort and Reset take the same locks from caller threads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace ZenviRex.LocalizationLibrary.Threading
{
    internal class LocalizationWorker
    {
        #region Properties

        #region thread safe objects

        /// <summary>
        /// Keyed by token, so the token type's equality decides which queued tokens count as
        /// duplicates and share one job.
        /// </summary>
        private readonly Dictionary<DynamicResourceToken, LocalizationJob> Jobs = new Dictionary<DynamicResourceToken, LocalizationJob>();
        internal readonly DynamicResourceTokenQueue TokensQueue = new DynamicResourceTokenQueue();

        #endregion thread safe objects

        

        #region Job Termination policy

        /// <summary>
        /// Volatile because it is set from another thread and read by the loop on the worker thread
        /// on each pass.
        /// </summary>
        public volatile bool ForceTermination = false;

        #endregion Job Termination policy


        private Boolean _isStarted;
        public Boolean IsStarted
        {
            get { return this._isStarted; }
            private set { this._isStarted = value; }
        }

        private LocalizationCompletionCallback _onLocalization;
        public LocalizationCompletionCallback OnLocalization
        {
            get { return this._onLocalization; }
            set { this._onLocalization = value; }
        }

        #endregion Properties

        #region Circle of live

        public void Start()
        {
            if (IsStarted)
            {
                throw new InvalidOperationException("The worker has already been started.");
            }

            _backgroundWorker.DoWork += OnStart;
            // BackgroundWorker.RunWorkerAsync throws InvalidOperationException while a previous
            // run is still busy.
            _backgroundWorker.RunWorkerAsync();
        }

        private void OnStart(object sender, DoWorkEventArgs e)
        {
            //During the worker live
            while (ForceTermination == false)
            {
                // first manage token that haven't been started but given to be localized
                DynamicResourceToken token;
                LocalizationJob job;
                Boolean hasJobStarted = false;
                while (true)
                {
                    // Taken under the queue's lock, as other threads enqueue while this one reads.
                    lock (TokensQueue)
                    {
                        // Termination also stops the draining and leaves any tokens still queued
                        // in place.
                        if (ForceTermination || TokensQueue.Count == 0)
                        {
                            token = null;
                            break;
                        }
                        else
                        {
                            token = TokensQueue.Dequeue();
                        }
                    }

                    if (token != null)
                    {
                        lock (Jobs)
                        {
                            // A token that already has a job is dropped here; its job is neither
                            // restarted nor replaced.
                            if (!Jobs.ContainsKey(token))
                            {
                                job = new LocalizationJob(token);
                                job.OnLocalization = OnLocalization;
                                Jobs.Add(token, job);
                            }
                        }
                    }
                }

                // then start job if available
                DynamicResourceToken[] inactiveTokens = null;
                DynamicResourceToken[] pendingTokens;
                lock (Jobs)
                {
                    foreach (KeyValuePair<DynamicResourceToken, LocalizationJob> keyValuePairJob in Jobs)
                    {
                        if (keyValuePairJob.Value.IsStarted == false)
                        {
                            keyValuePairJob.Value.Start();
                            hasJobStarted = true;
                        }

                        // Clean inactive jobs
                        if (!keyValuePairJob.Value.Thread.IsAlive)
                        {
                            // Ended jobs are collected first and removed after the loop, because
                            // Jobs cannot change while it is being enumerated. A job whose thread
                            // finishes within this same pass is removed at once.
                            inactiveTokens = inactiveTokens ?? new DynamicResourceToken[0];
                            Array.Resize<DynamicResourceToken>(ref inactiveTokens, inactiveTokens.Length + 1);
                            inactiveTokens[inactiveTokens.Length - 1] = keyValuePairJob.Key;
                        }
                    }

                    if (inactiveTokens != null)
                    {
                        foreach (var inactiveToken in inactiveTokens)
                        {
                            Jobs.Remove(inactiveToken);
                        }
                    }

                    // The queue was drained above, so the jobs hold every token still waiting or
                    // running.
                    pendingTokens = new DynamicResourceToken[Jobs.Count];
                    Jobs.Keys.CopyTo(pendingTokens, 0);
                }

                // Called outside the Jobs lock with a copy, so the manager receives a snapshot
                // rather than the live dictionary.
                LocalizationManager.SetCurrentTokenLocalization(pendingTokens);

                if (!hasJobStarted)
                {
                    // A pass that started nothing sleeps 1 ms so the idle loop does not spin at
                    // full speed.
                    Thread.Sleep(1);
                }

                // Marks the BackgroundWorker run as cancelled when it ends because of
                // ForceTermination.
                e.Cancel = ForceTermination;
            }

            //Termination
            lock (Jobs)
            {
                // abort all existing job
                foreach (LocalizationJob job in Jobs.Values)
                {
                    // After termination only the jobs that were started are aborted, and Jobs is
                    // not cleared here.
                    if (job.IsStarted)
                    {
                        job.Abort();
                    }
                }
            }
        }

        #endregion Circle of live

        #region API

        private BackgroundWorker _backgroundWorker = new BackgroundWorker();

        /// <summary>
        /// Returns false when the token has no job, for instance while it is still queued or after
        /// its ended job was cleaned away.
        /// </summary>
        public Boolean Abort(DynamicResourceToken token)
        {
            Boolean result = false;
            lock (Jobs)
            {
                // abort all existing job
                if (Jobs.ContainsKey(token))
                {
                    Jobs[token].Abort();
                    Jobs.Remove(token);
                    result = true;
                }
            }

            return result;
        }

        public void Reset()
        {
            // Takes the queue lock before the Jobs lock. The worker loop never holds both at once,
            // so this order cannot deadlock with it.
            lock (TokensQueue)
            {
                lock (Jobs)
                {
                    //Clear the Token queue
                    TokensQueue.Clear();

                    // abort all existing job
                    foreach (KeyValuePair<DynamicResourceToken, LocalizationJob> job in Jobs)
                    {
                        if (job.Value.IsStarted)
                        {
                            job.Value.Abort();
                        }
                    }

                    Jobs.Clear();
                }
            }
        }

        #endregion API
    }
}
