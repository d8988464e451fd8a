// Tests swap process-wide settings (environment variables such as TMPDIR and XDG_CONFIG_HOME, the container,
// EN's static services), so the collections run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
