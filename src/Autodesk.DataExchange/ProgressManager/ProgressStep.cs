using System;
using System.Threading;
using Autodesk.DataExchange.ProgressManager.Interfaces;

namespace Autodesk.DataExchange.ProgressManager
{
    /// <summary>
    /// Represents a single progress step with tracking capabilities and event notifications.
    /// Each step maintains its own state, can be completed independently, and notifies listeners of progress changes.
    /// </summary>
    internal class ProgressStep : IProgressStep
    {
        #region Constants

        /// <summary>
        /// The minimum allowable progress percentage value.
        /// </summary>
        private const double MinPercentage = 0.0;

        /// <summary>
        /// Represents the maximum percentage value (100%).
        /// </summary>
        private const double MaxPercentage = 100.0;

        /// <summary>
        /// Defines the tolerance for comparing percentage values to the maximum (incomplete threshold).
        /// </summary>
        private const double PercentageComparisonTolerance = 0.001;

        #endregion

        #region Fields

        /// <summary>
        /// The listener that receives progress change notifications.
        /// </summary>
        private IProgressUpdateListener listener;

        /// <summary>
        /// Current progress percentage of this step.
        /// </summary>
        private double currentProgress;

        /// <summary>
        /// Indicates whether this step is completed (reached 100% progress).
        /// </summary>
        private bool isCompleted;

        #endregion

        #region SubSteps

        private int subSteps;
        private int completedSubSteps;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ProgressStep class.
        /// </summary>
        /// <param name="stepId">Unique identifier for this step.</param>
        /// <param name="title">Title/description to show for this step.</param>
        /// <param name="completionTitle">Title to show after completing this step.</param>
        /// <param name="listener">Listener to receive progress change notifications.</param>
        /// <exception cref="ArgumentNullException">Thrown when any string parameter is null.</exception>
        public ProgressStep(string stepId, string title, string completionTitle, IProgressUpdateListener listener)
        {
            StepId = stepId ?? throw new ArgumentNullException(nameof(stepId));
            Title = title ?? throw new ArgumentNullException(nameof(title));
            CompletionTitle = completionTitle ?? throw new ArgumentNullException(nameof(completionTitle));
            // All four arguments are required, and every one of them is checked before the object
            // is usable.
            this.listener = listener ?? throw new ArgumentNullException(nameof(listener));
            currentProgress = MinPercentage;
            isCompleted = false;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Sets a new listener for this step.
        /// Used internally when the listener is updated after step creation.
        /// </summary>
        /// <param name="newListener">The new listener to set.</param>
        internal void SetListener(IProgressUpdateListener newListener)
        {
            // Later progress notifications go only to the new listener; null is rejected so
            // OnProgressUpdate always has a target.
            listener = newListener ?? throw new ArgumentNullException(nameof(newListener));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the unique identifier for this step.
        /// </summary>
        public string StepId { get; }

        /// <summary>
        /// Gets the title/description for this step.
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// Gets the title to show after completing this step.
        /// </summary>
        public string CompletionTitle { get; }

        #endregion

        #region IProgressStep implementation

        /// <summary>
        /// Gets the current progress percentage of this step (0-100).
        /// </summary>
        public double CurrentProgress => currentProgress;

        /// <summary>
        /// Sets the number of sub-steps for this step.
        /// </summary>
        public int SubSteps
        {
            get => subSteps;
            set
            {
                // Zero is accepted; only negative counts are rejected.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(SubSteps), "SubSteps cannot be negative.");
                }
                subSteps = value;
            }
        }

        /// <summary>
        /// Indicates whether this step is completed (reached 100% progress).
        /// </summary>
        public bool IsCompleted => isCompleted;

        /// <summary>
        /// Sets the current progress for this step and notifies the listener of the change.
        /// </summary>
        /// <param name="percentage">Progress percentage (0-100). Values outside this range are clamped.</param>
        public void SetProgress(double percentage)
        {
            if (percentage < MinPercentage || percentage > MaxPercentage)
            {
                Logging.logger.Warning($"Progress percentage {percentage} for step '{Title}' is outside valid range [{MinPercentage}-{MaxPercentage}]. Value will be clamped.");
            }

            // Values outside 0-100 are clamped after the warning, so both the listener and
            // CurrentProgress only ever see 0 to 100. NaN is not clamped by Math.Max/Math.Min and
            // passes through unchanged.
            var clampedPercentage = Math.Max(MinPercentage, Math.Min(MaxPercentage, percentage));
            currentProgress = clampedPercentage;
            
            // The listener is called before isCompleted is set. A listener that reads IsCompleted
            // while handling a 100% update still sees the old value.
            listener.OnProgressUpdate(StepId, clampedPercentage);

            // The tolerance makes 99.9995 count as complete, but 99.999 does not, since its
            // difference of 0.001 is not below the tolerance. SetProgress never clears the flag;
            // only ResetProgress does.
            if (Math.Abs(clampedPercentage - MaxPercentage) < PercentageComparisonTolerance)
            {
                isCompleted = true;
            }
        }

        /// <summary>
        /// Updates the progress of the step by incrementing the completed count and recalculating the progress percentage.
        /// </summary>
        /// <remarks>This method uses an interlocked operation to safely increment the completed count.</remarks>
        public void UpdateProgress()
        {
            Interlocked.Increment(ref completedSubSteps);
            // With SubSteps = 3, the second call gives 2 / 3 * 100 = 66.67. With SubSteps = 0 the
            // division gives positive infinity, which is clamped to 100 with a warning and
            // completes the step.
            var percentage = (double)completedSubSteps / subSteps * MaxPercentage;
            SetProgress(percentage);
        }

        /// <summary>
        /// Marks this step as completed with 100% progress and notifies the listener.
        /// </summary>
        public void MarkAsComplete()
        {
            isCompleted = true;
            currentProgress = MaxPercentage;
            listener.OnProgressUpdate(StepId, MaxPercentage);
            // Clearing the counter means later UpdateProgress calls count from the first sub-step
            // again.
            completedSubSteps = 0;
        }

        /// <summary>
        /// Resets the progress of this step back to 0% and marks it as uncompleted.
        /// </summary>
        public void ResetProgress()
        {
            // Unlike SetProgress and MarkAsComplete, this does not notify the listener, and
            // SubSteps keeps its value.
            currentProgress = MinPercentage;
            isCompleted = false;
            completedSubSteps = 0;
        }
        #endregion
    }
}
