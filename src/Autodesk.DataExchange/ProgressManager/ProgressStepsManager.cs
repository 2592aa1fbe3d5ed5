using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataExchange.ProgressManager.Enums;
using Autodesk.DataExchange.ProgressManager.Interfaces;

namespace Autodesk.DataExchange.ProgressManager
{
    /// <summary>
    /// Manages progress step collections for different operation types
    /// using an IProgressStepProvider for the default steps.
    /// </summary>
    public class ProgressStepsManager : IProgressStepsManager
    {
        /// <summary>
        /// Provider for getting default progress steps for operations.
        /// </summary>
        private readonly IProgressStepProvider stepProvider;

        /// <summary>
        /// Factory for creating progress step instances.
        /// </summary>
        private IProgressStepFactory stepFactory;

        /// <summary>
        /// Active operation for progress steps operations.
        /// </summary>
        private Operation activeOperation;

        /// <summary>
        /// Dictionary of progress steps for a given operations.
        /// </summary>
        private Dictionary<Operation, List<IProgressStep>> steps = new Dictionary<Operation, List<IProgressStep>>();

        /// <summary>
        /// Initializes a new instance of the ProgressStepsManager class.
        /// Uses default step provider and no-op listener.
        /// </summary>
        public ProgressStepsManager()
        {
            // The provider must be assigned before InitializeWithListener, which reads default
            // steps from it; reversing these two lines would fail with a null provider.
            stepProvider = new DefaultProgressStepProvider();
            // activeOperation stays at the enum's zero value until SetActiveOperation is called,
            // so GetProgressStep searches that operation by default.
            InitializeWithListener(new DefaultProgressUpdateListener());
        }

        /// <summary>
        /// Registers a progress update listener to receive notifications during progress updates.
        /// Updates all existing steps with the new listener and sets up factory for future steps.
        /// </summary>
        /// <param name="listener">The listener that will receive progress notifications. Cannot be null.</param>
        /// <exception cref="ArgumentNullException">Thrown when listener is null.</exception>
        public void RegisterProgressUpdateListener(IProgressUpdateListener listener)
        {
            if (listener == null)
                throw new ArgumentNullException(nameof(listener));

            // Existing steps are rebound before the factory is replaced, so steps created before
            // and after registration report to the same listener.
            UpdateListenerOnExistingSteps(listener);
            stepFactory = new ProgressStepFactory(listener);
        }

        /// <summary>
        /// Appends a new progress step to the end of the progress step collection for the specified operation type.
        /// </summary>
        /// <param name="operationType">The type of operation (Create, Load, or Update) for which to append the step.</param>
        /// <param name="stepId">Unique identifier for the step. Cannot be null or empty.</param>
        /// <param name="title">Display title for the step. Cannot be null or empty.</param>
        /// <param name="completionTitle">Title displayed when the step is completed. Cannot be null or empty.</param>
        /// <exception cref="ArgumentException">
        /// Thrown when stepId, title, or completionTitle are null or empty, 
        /// or when a step with the specified ID already exists for the operation type.
        /// </exception>
        public void AppendStep(Operation operationType, string stepId, string title, string completionTitle)
        {
            // Validation runs before any step is created, so a rejected call leaves the collection
            // unchanged.
            ValidateStepParameters(stepId, title, completionTitle);
            // The indexer throws KeyNotFoundException for a value with no list; every defined
            // Operation value gets one during initialization.
            ValidateStepIdIsUnique(operationType, stepId);

            // Uses the factory current at call time, so the new step reports to the most recently
            // registered listener.
            var newStep = stepFactory.CreateStep(stepId, title, completionTitle);
            steps[operationType].Add(newStep);
        }

        /// <summary>
        /// Inserts a new progress step at the specified index in the progress step collection for the given operation type.
        /// </summary>
        /// <param name="operationType">The type of operation (Create, Load, or Update) for which to insert the step.</param>
        /// <param name="index">The zero-based index at which to insert the step. Must be between 0 and the current count.</param>
        /// <param name="stepId">Unique identifier for the step. Cannot be null or empty.</param>
        /// <param name="title">Display title for the step. Cannot be null or empty.</param>
        /// <param name="completionTitle">Title displayed when the step is completed. Cannot be null or empty.</param>
        /// <exception cref="ArgumentException">
        /// Thrown when stepId, title, or completionTitle are null or empty, 
        /// or when a step with the specified ID already exists for the operation type.
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">Thrown when the index is invalid.</exception>
        public void AppendStepAt(Operation operationType, int index, string stepId, string title, string completionTitle)
        {
            // Parameter and uniqueness errors are reported ahead of an invalid index.
            ValidateStepParameters(stepId, title, completionTitle);
            ValidateStepIdIsUnique(operationType, stepId);

            // This local shadows the field; the list is mutated in place.
            var steps = this.steps[operationType];
            // index equal to Count is allowed and appends at the end; with 3 steps the valid range
            // is 0 to 3.
            if (index < 0 || index > steps.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(index), index, $"Index must be between 0 and {steps.Count} for operation {operationType}.");
            }

            var newStep = stepFactory.CreateStep(stepId, title, completionTitle);
            // Insert shifts the step at index and all later steps one place toward the end.
            steps.Insert(index, newStep);
        }

        /// <summary>
        /// Inserts a new progress step before the specified step ID in the progress step collection for the given operation type.
        /// </summary>
        /// <param name="operationType">The type of operation (Create, Load, or Update) for which to insert the step.</param>
        /// <param name="referenceStepId">The ID of the reference step before which the new step will be inserted. Cannot be null or empty.</param>
        /// <param name="stepId">Unique identifier for the step. Cannot be null or empty.</param>
        /// <param name="title">Display title for the step. Cannot be null or empty.</param>
        /// <param name="completionTitle">Title displayed when the step is completed. Cannot be null or empty.</param>
        /// <exception cref="ArgumentException">
        /// Thrown when any parameter is null or empty, 
        /// or when a step with the specified reference ID does not exist for the operation type.
        /// </exception>
        public void AppendStepBefore(Operation operationType, string referenceStepId, string stepId, string title, string completionTitle)
        {
            // Only the reference ID is checked here; the new step's parameters and uniqueness are
            // validated by AppendStepAt.
            if (string.IsNullOrEmpty(referenceStepId))
            {
                throw new ArgumentException("Reference step ID cannot be null or empty.", nameof(referenceStepId));
            }

            int referenceIndex = FindStepIndex(operationType, referenceStepId);
            // FindStepIndex signals a missing reference with -1.
            if (referenceIndex < 0)
            {
                throw new ArgumentException($"Reference step '{referenceStepId}' not found for operation {operationType}.", nameof(referenceStepId));
            }

            // Inserting at the reference's own index places the new step directly before it: a
            // reference at index 2 moves to 3 and the new step takes 2.
            AppendStepAt(operationType, referenceIndex, stepId, title, completionTitle);
        }

        /// <summary>
        /// Retrieves a specific progress step by its unique identifier from the current operation.
        /// </summary>
        /// <param name="stepId">The unique identifier of the step to retrieve. Cannot be null or empty.</param>
        /// <returns>The progress step with the specified ID, or null if not found.</returns>
        /// <exception cref="ArgumentException">Thrown when stepId is null or empty.</exception>
        public IProgressStep GetProgressStep(string stepId)
        {
            if (string.IsNullOrEmpty(stepId))
            {
                throw new ArgumentException("Step ID cannot be null or empty.", nameof(stepId));
            }

            // The search covers only the active operation, so a step that exists only under
            // another operation yields null. String == is an ordinal, case-sensitive match.
            return steps.TryGetValue(activeOperation, out var currentSteps) 
                ? currentSteps.Find(step => step.StepId == stepId) 
                : null;
        }

        /// <summary>
        /// Retrieves a copy of progress step collection for the specified operation type.
        /// </summary>
        /// <param name="operationType">The type of operation (Create, Load, or Update) to get steps for.</param>
        /// <returns>A list containing copies of all progress steps for the specified operation type.</returns>
        public IEnumerable<IProgressStep> GetProgressStepsByOperation(Operation operationType)
        {
            // ToList copies the list but not the steps: callers cannot reorder or remove the
            // manager's steps, yet changes to a returned step affect the manager's state.
            return steps.TryGetValue(operationType, out var currentSteps)
                ? currentSteps.ToList()
                : new List<IProgressStep>();
        }

        /// <summary>
        /// Sets the operation for progress step operations.
        /// This method is not thread-safe; all calls should occur from the same context.
        /// </summary>
        /// <param name="operationType">The type of operation (Create, Update, LoadLatest, Load) to be set as active.</param>
        public void SetActiveOperation(Operation operationType)
        {
            // Only changes which collection GetProgressStep searches; no steps are created or
            // reset.
            activeOperation = operationType;
        }

        /// <summary>
        /// Resets all progress steps for the specified operation type to their initial state.
        /// </summary>
        /// <param name="operation">The operation type whose steps should be reset.</param>
        public void ResetProgressStepsForOperation(Operation operation)
        {
            // The copy holds the same step objects, so resetting them resets the manager's steps.
            var operationSteps = GetProgressStepsByOperation(operation);
            foreach (var step in operationSteps)
            {
                step.ResetProgress();
            }
        }

        /// <summary>
        /// Updates the progress update listener for all existing progress steps.
        /// </summary>
        /// <param name="listener">The new listener to set for all existing steps.</param>
        private void UpdateListenerOnExistingSteps(IProgressUpdateListener listener)
        {
            foreach (var stepList in steps.Values)
            {
                foreach (var step in stepList)
                {
                    // Other IProgressStep implementations cannot be rebound and keep their
                    // previous listener; steps made by ProgressStepFactory are always
                    // ProgressStep.
                    if (step is ProgressStep progressStep)
                    {
                        progressStep.SetListener(listener);
                    }
                }
            }
        }

        /// <summary>
        /// Initializes the progress steps manager with a listener and sets up default steps for all operations.
        /// Creates steps for Create, Load, and Update operations using the step provider and factory pattern.
        /// </summary>
        /// <param name="listener">The listener that will receive progress notifications from all created steps.</param>
        private void InitializeWithListener(IProgressUpdateListener listener)
        {
            // The factory must exist before InitializeStepsForOperation, which creates every
            // default step through it.
            stepFactory = new ProgressStepFactory(listener);
            InitializeStepsForOperation();
        }

        /// <summary>
        /// Initializes default progress step collections for all operation types using the step provider.
        /// </summary>
        private void InitializeStepsForOperation()
        {
            // Every Operation value gets a list, even one with no default steps, so indexer
            // lookups in the append methods succeed for any defined value.
            var operations = System.Enum.GetValues(typeof(Operation)).Cast<Operation>();
            // Replaces the whole dictionary, discarding any steps held before.
            steps = operations.ToDictionary(op => op, _ => new List<IProgressStep>());

            foreach (var operation in operations)
            {
                var defaultSteps = stepProvider.GetDefaultSteps(operation);
                foreach (var stepDef in defaultSteps)
                {
                    // Each operation gets its own step instances even where definitions are
                    // shared, as with Load and LoadLatest, so progress on one does not show on the
                    // other.
                    var step = stepFactory.CreateStep(stepDef.StepId, stepDef.Title, stepDef.CompletionTitle);
                    steps[operation].Add(step);
                }
            }
        }

        /// <summary>
        /// Validates the parameters provided for a progress step.
        /// </summary>
        /// <param name="stepId">The unique identifier for the step. Cannot be null or empty.</param>
        /// <param name="title">The title of the step. Cannot be null or empty.</param>
        /// <param name="completionTitle">The completion title of the step. Cannot be null or empty.</param>
        /// <exception cref="ArgumentException">
        /// Thrown when <paramref name="stepId"/>, <paramref name="title"/>, or <paramref name="completionTitle"/> is null or empty.
        /// </exception>
        private void ValidateStepParameters(string stepId, string title, string completionTitle)
        {
            // Checks run in parameter order, so the exception names the first empty or null
            // argument.
            if (string.IsNullOrEmpty(stepId))
            {
                throw new ArgumentException("Step ID cannot be null or empty.", nameof(stepId));
            }

            if (string.IsNullOrEmpty(title))
            {
                throw new ArgumentException("Title cannot be null or empty.", nameof(title));
            }

            if (string.IsNullOrEmpty(completionTitle))
            {
                throw new ArgumentException("Completion title cannot be null or empty.", nameof(completionTitle));
            }
        }

        /// <summary>
        /// Validates that a step ID is unique within the specified operation type.
        /// </summary>
        /// <param name="operationType">The type of operation to check for existing steps.</param>
        /// <param name="stepId">The step ID to validate for uniqueness.</param>
        /// <exception cref="ArgumentException">Thrown when a step with the specified ID already exists for the operation type.</exception>
        private void ValidateStepIdIsUnique(Operation operationType, string stepId)
        {
            // Matching is ordinal and case-sensitive, so IDs differing only in case are treated as
            // distinct.
            if (steps[operationType].Exists(step => step.StepId == stepId))
            {
                throw new ArgumentException($"A step with ID '{stepId}' already exists for operation {operationType}.", nameof(stepId));
            }
        }

        /// <summary>
        /// Finds the index of a step with the specified step ID in the progress step collection for the specified operation type.
        /// </summary>
        /// <param name="operationType">The type of operation to search within.</param>
        /// <param name="stepId">The unique identifier of the step to find.</param>
        /// <returns>The zero-based index of the step if found; otherwise, -1.</returns>
        private int FindStepIndex(Operation operationType, string stepId)
        {
            var progressSteps = steps[operationType];
            for (int i = 0; i < progressSteps.Count; i++)
            {
                if (progressSteps[i].StepId == stepId)
                {
                    return i;
                }
            }

            // AppendStepBefore turns this -1 into an ArgumentException.
            return -1;
        }
    }
}
