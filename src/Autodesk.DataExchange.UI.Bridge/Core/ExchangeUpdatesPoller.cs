/*
 * Polls on a fixed timer for newer versions of the exchanges cached by the given exchange, and
 * raises ExchangesModified with the IDs and titles of any that changed. StartPolling creates a
 * repeating System.Timers.Timer whose ticks run HandlePollingTimerElapsedAsync. Each tick checks a
 * feature flag, takes a one-slot semaphore without waiting, asks the exchange reader for updates
 * and passes any results to TriggerEventForModifiedExchanges. The reader starts as the exchange
 * cast to IExchangeReader and can be replaced through the internal ExchangeReader property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autodesk.DataExchange.Core.Events;
using Autodesk.DataExchange.Core.Interface;
using Autodesk.DataExchange.Core.Models;
using Autodesk.DataExchange.UI.Core.Interfaces;

using Timer = System.Timers.Timer;

namespace Autodesk.DataExchange.UI.Core
{
    using Core = global::Autodesk.DataExchange.Core;

    /// <summary>
    /// Handles exchange updates polling.
    /// </summary>
    public class ExchangeUpdatesPoller : IExchangeUpdatesPoller
    {
        /// <summary>
        /// Triggered when exchanges are updated.
        /// </summary>
        public event EventHandler<ExchangesModifiedEventArgs> ExchangesModified;

        private readonly IExchange exchange;
        
        /// <summary>
        /// Single-slot semaphore that keeps polls from overlapping; a tick that finds it taken is
        /// dropped rather than queued.
        /// </summary>
        private readonly SemaphoreSlim executionLock = new SemaphoreSlim(1, 1);
        private readonly IFeatureFlagController featureFlagController;

        private ILogger logger;
        private IExchangeReader exchangeReader;
        private Timer updateTimer;

        /// <summary>
        /// Gets or sets the Exchange retriever.
        /// </summary>
        internal IExchangeReader ExchangeReader
        {
            get { return exchangeReader; }
            set { exchangeReader = value; }
        }

        /// <summary>
        /// Initializes a new instance of the ExchangeUpdatesPoller class.
        /// </summary>
        /// <param name="exchange">The exchange instance.</param>
        /// <param name="logger">The logger instance.</param>
        /// <param name="featureFlagController">The feature flag controller instance.</param>
        public ExchangeUpdatesPoller(IExchange exchange, ILogger logger, IFeatureFlagController featureFlagController)
        {
            this.exchange = exchange ?? throw new ArgumentNullException(nameof(exchange));
            this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
            this.featureFlagController = featureFlagController ?? throw new ArgumentNullException(nameof(featureFlagController));
            // Null when the exchange does not implement IExchangeReader.
            exchangeReader = exchange as IExchangeReader;
        }

        /// <summary>
        /// Starts polling for exchange updates.
        /// </summary>
        /// <param name="intervalSeconds">The polling interval in seconds.</param>
        public void StartPolling(double intervalSeconds)
        {
            try
            {
                logger?.Information($"Attempting to start polling with interval: {intervalSeconds} seconds", nameof(StartPolling));
                // Intervals of 60 seconds or less are rejected with a warning and leave any
                // running timer untouched; for example 60 returns here, while 90 yields a 90000 ms
                // timer.
                if (intervalSeconds <= 60)
                {
                    logger?.Warning("Polling interval must be greater than 60 seconds.", nameof(StartPolling));
                    return;
                }

                // Calling StartPolling again replaces the previous timer, stopping and disposing
                // it so two timers do not tick at once.
                if (updateTimer != null)
                {
                    logger?.Information("Update timer is stopped and disposed.", nameof(StartPolling));
                    updateTimer.Stop();
                    updateTimer.Dispose();
                    updateTimer = null;
                }

                logger?.Information($"Creating new polling timer with interval: {intervalSeconds} seconds", nameof(StartPolling));

                updateTimer = new Timer(intervalSeconds * 1000)
                {
                    AutoReset = true,
                    Enabled = true,
                };
                // With no SynchronizingObject set, Elapsed runs on a thread-pool thread, so
                // ExchangesModified is raised off the caller's thread; AutoReset keeps it firing
                // every interval until the timer is disposed.
                updateTimer.Elapsed += (sender, e) => HandlePollingTimerElapsedAsync();

                updateTimer.Start();
                logger?.Information("Polling timer started successfully.", nameof(StartPolling));
            }
            catch (Exception ex)
            {
                // Startup failures are only logged; no exception reaches the caller and polling
                // simply does not run.
                logger?.Error("Failed to start polling: " + ex.Message, nameof(StartPolling));
            }
        }

        private void TriggerEventForModifiedExchanges(IEnumerable<Core.Models.DataExchange> updates)
        {
            // Nothing is raised when the reader returns no changes.
            if (updates.Count() == 0)
                return;

            // IDs and titles are projected separately from the same sequence, so their positions
            // correspond item by item.
            IEnumerable<string> updatedExchangeIds = updates.Select(item => item.ExchangeID);
            IEnumerable<string> updatedExchangeNames = updates.Select(item => item.ExchangeTitle);
            var args = new ExchangesModifiedEventArgs
            {
                ExchangeIds = updatedExchangeIds,
                ExchangeNames = updatedExchangeNames
            };
            OnExchangesModified(args);
        }

        private void OnExchangesModified(ExchangesModifiedEventArgs e)
        {
            logger.Debug("Exchanges: " + string.Join(", ", e.ExchangeNames) + " are updated", nameof(OnExchangesModified));
            ExchangesModified?.Invoke(this, e);
        }
        private async Task<IEnumerable<Core.Models.DataExchange>> FetchUpdatesAsync()
        {
            // Exchanges already flagged IsUpdateAvailable are left out, so only those not yet
            // marked are checked; the rest go to the reader in one call.
            var exchanges = exchange.GetCachedExchanges().Where(exchange => !exchange.IsUpdateAvailable).ToList();
            return await exchangeReader.GetLatestUpdatesForExchangesAsync(exchanges);
        }

        internal async void HandlePollingTimerElapsedAsync()
        {

            // The flag is looked up on each tick, so turning it off pauses polling without
            // stopping the timer.
            if (!featureFlagController.GetFlagStatus("poll-for-exchange-updates", "US"))
            {
                logger?.Information("Polling skipped: feature flag disabled.", nameof(HandlePollingTimerElapsedAsync));
                return;
            }

            // Wait(0) returns immediately; if the previous tick is still fetching, this one is
            // skipped.
            if (!executionLock.Wait(0))
            {
                return;
            }

            try
            {
                var updates = await FetchUpdatesAsync();
                TriggerEventForModifiedExchanges(updates);
            }
            catch (Exception ex)
            {
                // Errors from fetching or from event subscribers are logged and swallowed, and the
                // finally block frees the semaphore for the next tick.
                logger?.Error("Failed to fetch exchange updates: " + ex.Message, nameof(HandlePollingTimerElapsedAsync));
            }
            finally
            {
                executionLock.Release();
            }
        }
    }
}
