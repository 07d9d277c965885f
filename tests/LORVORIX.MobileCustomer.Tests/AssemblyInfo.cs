[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)] // Xamarin.Forms and the phone are one per process
