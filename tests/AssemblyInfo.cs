using Xunit;

// Validation collects its messages in one static buffer (MetadataQuantified.ValidationErrors), so
// tests that validate must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
