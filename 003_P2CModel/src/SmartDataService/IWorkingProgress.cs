namespace P2CModel.SmartDataService
{
    /// <summary>
    /// Used by ProgressLogic to query data about number of ruled items beeing processed.
    /// There is no access to RuleParams from inside the rule engine. ProgressLogic must inspect the RuleParams to set up proper structure of progress indicators
    /// _and_ retrieve the counter's data.
    /// </summary>
    public interface IWorkingProgress
    {
        /// <summary>
        /// Total count of items that matches the rule criteria. Initially 0.
        /// Incremented whenever found item is checked against the RuleParams criteria.
        /// </summary>
        int ProcessedCount { get; }

        /// <summary>
        /// Total count of items that have passed the rule validation. Initially 0.
        /// Incremented on rule validation flags update.
        /// </summary>
        int ValidatedCount { get; }

        /// <summary>
        /// Total count of items that have passed the rule validation and the criteria. Initially 0.
        /// Incremented on flags update from on_hold/rejected to on_hold/rejected_pending/validated/validated_pending.
        /// </summary>
        int AcceptedCount { get; }
    }
}
